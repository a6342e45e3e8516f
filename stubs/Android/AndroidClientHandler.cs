// Host stand-in for Xamarin.Android.Net (not served here): AndroidClientHandler is a real
// HttpClientHandler, and network failures come out as the Java exceptions Android's stack throws.
using System;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : HttpClientHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            try
            {
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (HttpRequestException ex)
            {
                throw ToJava(ex);
            }
        }

        private static Java.IO.IOException ToJava(HttpRequestException ex)
        {
            string message = ex.Message;
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                if (inner is SocketException socket)
                {
                    message = socket.Message;
                    switch (socket.SocketErrorCode)
                    {
                        case SocketError.ConnectionRefused:
                            return new Java.Net.ConnectException(message);
                        case SocketError.HostNotFound:
                        case SocketError.TryAgain:
                        case SocketError.NoData:
                            return new Java.Net.UnknownHostException(message);
                        case SocketError.HostUnreachable:
                        case SocketError.NetworkUnreachable:
                        case SocketError.HostDown:
                            return new Java.Net.NoRouteToHostException(message);
                        case SocketError.AddressAlreadyInUse:
                        case SocketError.AddressNotAvailable:
                            return new Java.Net.BindException(message);
                        default:
                            return new Java.Net.SocketException(message);
                    }
                }
            }
            return new Java.IO.IOException(message);
        }
    }
}
