/*
 * HTTP handler that asks for gzip and deflate responses and rethrows Java network exceptions from
 * the Android stack as WebException with a matching status, so callers handle failures through one
 * .NET type.
 */
using Android.OS;
using Java.Net;
using Java.Nio.Channels;
using System.Net;
using Xamarin.Android.Net;

namespace VALMETRO.App.Android.Net
{
    public class ValmetroAndroidClientHandler : AndroidClientHandler
    {
        public ValmetroAndroidClientHandler()
        {
            AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
        }

        /// <summary>
        /// Maps each failure to a status: bind, connect, routing, port, socket and unknown-host
        /// errors give ConnectFailure, a timed-out channel gives Timeout, a closed channel
        /// ConnectionClosed, other I/O errors ReceiveFailure, and unknown-service or any other Java
        /// error UnknownError; the original exception stays as InnerException and no response is
        /// attached.
        /// </summary>
        protected async override System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> SendAsync(System.Net.Http.HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (BindException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.ConnectFailure, default);
            }
            catch (ConnectException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.ConnectFailure, default);
            }
            catch (NoRouteToHostException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.ConnectFailure, default);
            }
            catch (PortUnreachableException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.ConnectFailure, default);
            }
            catch (SocketException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.ConnectFailure, default);
            }
            catch (InterruptedByTimeoutException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.Timeout, default);
            }
            catch (UnknownServiceException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.UnknownError, default);
            }
            catch (UnknownHostException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.ConnectFailure, default);
            }
            catch (ClosedChannelException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.ConnectionClosed, default);
            }
            catch (Java.IO.IOException ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.ReceiveFailure, default);
            }
            catch (Java.Lang.Exception ex)
            {
                throw new WebException(ex.Message, ex, WebExceptionStatus.UnknownError, default);
            }
        }
    }
}
