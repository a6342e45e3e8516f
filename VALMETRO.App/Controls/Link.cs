/*
 * Opens Href in the system browser when the label is tapped, using it directly if absolute and
 * otherwise resolving it against the current server's portal. The constructor's tap recognizer
 * routes taps to OnLabelTapped, which shows an error alert instead when no usable portal address
 * is configured.
 */
using System;
using VALMETRO.App.Resources;
using VALMETRO.App.Sessions;
using VALMETRO.Domain;
using VALMETRO.Domain.Objects;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace VALMETRO.App.Controls
{
    public class Link : Label
    {
        public Link()
        {
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnLabelTapped;
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        public string? Href { get; set; }

        private async void OnLabelTapped(object? sender, EventArgs e)
        {
            Uri target;
            if (Href.IsAbsoluteUri())
            {
                target = Href.ToUri();
            }
            else
            {
                var context = (Application.Current as IAppContext)!;
                // Accepts both http and https portals, since both schemes start with "http"; a
                // null server or portal URL fails TryCreate.
                if (!Uri.TryCreate(context.Server?.PortalUrl, UriKind.Absolute, out var portal) || !portal.Scheme.StartsWith(Uri.UriSchemeHttp))
                {
                    await context.ShowError(Alerts.LoginTitle, Alerts.InvalidServerLinks);
                    return;
                }

                // Server cannot be null here, since a null PortalUrl fails TryCreate above.
                target = context.Server.CreatePortalUri(Href);
            }

            await Browser.OpenAsync(target, new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
            });
        }
    }
}
