/*
 * Signs the device in with two steps against the chosen server. The server list holds only the
 * session's server, or a new custom entry when the session has none. While that custom entry is
 * selected, typed API and portal links are written straight into it. LoginAsync checks the input
 * and the links, then has the server send a code. It loops on the code prompt until the code is
 * accepted, the user cancels, or an error other than a refusal ends it. On success, the token,
 * user and permissions go into the saved session and the home page becomes the root.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using VALMETRO.App.Extensions;
using VALMETRO.App.Models;
using VALMETRO.App.Pages;
using VALMETRO.App.Resources;
using VALMETRO.App.Services;
using VALMETRO.Web.MobileApi.Models;
using Xamarin.Forms;

namespace VALMETRO.App.ViewModels
{
    /// <summary>
    /// Signs the device in: e-mail and password, then the code the server sends.
    /// </summary>
    public class LoginViewModel : BaseViewModel
    {
        private readonly App app;
        private string emailAddress;
        private string password;
        private bool isExtendedMode;
        private ServerEnvironment serverOptionSelectedItem;
        private string apiUrl;
        private string portalUrl;

        public LoginViewModel(App app)
        {
            this.app = app;
            // A missing server is created as a custom entry and stored on the session at once, so
            // ServerOptions holds exactly one item.
            var server = app.Session.Server ?? (app.Session.Server = new ServerEnvironment { Name = "Aangepast", IsCustom = true });
            this.ServerOptions = new List<ServerEnvironment> { server };
            // Setting the item through the property copies its links into ApiUrl and PortalUrl;
            // for a custom server those setters write the links back trimmed.
            this.ServerOptionSelectedItem = server;
            this.LoginCommand = this.CreateIfNotBusyAsyncCommand(this.LoginAsync);
        }

        public string EmailAddress
        {
            get => this.emailAddress;
            set => SetProperty(ref this.emailAddress, value);
        }

        public string Password
        {
            get => this.password;
            set => SetProperty(ref this.password, value);
        }

        public IList<ServerEnvironment> ServerOptions { get; }

        public ServerEnvironment ServerOptionSelectedItem
        {
            get => this.serverOptionSelectedItem;
            set
            {
                // A null selection leaves the links and the flags as they were.
                if (SetProperty(ref this.serverOptionSelectedItem, value) && value != null)
                {
                    this.ApiUrl = value.ApiUrl;
                    this.PortalUrl = value.PortalUrl;
                    this.OnExtendedChanged();
                }
            }
        }

        public bool IsExtendedMode
        {
            get => this.isExtendedMode;
            set
            {
                if (SetProperty(ref this.isExtendedMode, value))
                {
                    this.OnExtendedChanged();
                }
            }
        }

        public bool IsExtendedUrlVisible => this.IsExtendedMode && this.IsExtendedUrlEnabled;

        public bool IsExtendedUrlEnabled => this.ServerOptionSelectedItem?.IsCustom == true;

        /// <summary>
        /// The links typed for a custom environment are its links from then on.
        /// </summary>
        public string ApiUrl
        {
            get => this.apiUrl;
            set
            {
                // Only a custom server gets the typed text written back, trimmed; the field keeps
                // what was typed. For a fixed server the field changes but the server's links
                // don't, and LoginAsync reads the server's links, not the fields.
                if (SetProperty(ref this.apiUrl, value) && this.IsExtendedUrlEnabled)
                {
                    this.ServerOptionSelectedItem.ApiUrl = value?.Trim();
                }
            }
        }

        public string PortalUrl
        {
            get => this.portalUrl;
            set
            {
                if (SetProperty(ref this.portalUrl, value) && this.IsExtendedUrlEnabled)
                {
                    this.ServerOptionSelectedItem.PortalUrl = value?.Trim();
                }
            }
        }

        public ICommand LoginCommand { get; }

        /// <summary>
        /// Both flags depend on the selection and on the mode, so a change to either raises both.
        /// </summary>
        private void OnExtendedChanged()
        {
            OnPropertyChanged(nameof(this.IsExtendedUrlVisible));
            OnPropertyChanged(nameof(this.IsExtendedUrlEnabled));
        }

        private async Task LoginAsync()
        {
            // The e-mail is trimmed later, so whitespace alone counts as empty; the password is
            // sent as typed, and only an empty one is refused.
            if (string.IsNullOrWhiteSpace(this.EmailAddress) || string.IsNullOrEmpty(this.Password))
            {
                await this.DialogService.DisplayAlert(Alerts.LoginTitle, Alerts.LoginEnterCredentials, Buttons.OK);
                return;
            }

            var server = this.ServerOptionSelectedItem;
            if (!IsWebLink(server.ApiUrl) || !IsWebLink(server.PortalUrl))
            {
                await this.DialogService.DisplayAlert(Alerts.LoginTitle, Alerts.InvalidServerLinks, Buttons.OK);
                return;
            }

            // The server is set on the in-memory session before any request; SaveSession is called
            // only after a successful sign-in.
            this.app.Session.Server = server;
            var signature = DeviceSignature.Create();
            // One request object serves both steps. The code is filled in on it later, so a resend
            // also carries the last code typed.
            var request = new LoginStepTwoRequest
            {
                DeviceIdentifier = signature.DeviceIdentifier,
                DevicePlatform = signature.DevicePlatform,
                DeviceVersion = signature.DeviceVersion,
                Email = this.EmailAddress.Trim(),
                Password = this.Password,
            };

            // The code is asked for until it is right, the user asks for a new one, or gives up.
            var stepOne = await this.app.ApiService.LoginStepOneAsync(request);
            while (true)
            {
                // Step one fails on an error or when the server reports no code was sent; after a
                // resend, this check runs again at the top of the loop.
                if (stepOne.HasError || !stepOne.Content.AuthenticationCodeSent)
                {
                    await this.ShowFailureAsync(stepOne, Alerts.LoginFailedAlert);
                    return;
                }

                // Cancel or an empty entry ends the login without a message.
                request.AuthenticationCode = await Application.Current.MainPage.DisplayPromptAsync(Alerts.LoginTitle, Alerts.LoginEnterAuthenticationCode, Buttons.OK, Buttons.Cancel);
                if (string.IsNullOrWhiteSpace(request.AuthenticationCode))
                {
                    return;
                }

                var stepTwo = await this.app.ApiService.LoginStepTwoAsync(request);
                if (stepTwo.HasContent)
                {
                    await this.SignInAsync(stepTwo.Content);
                    return;
                }

                // Only an unauthorized refusal offers a resend; any other error ends the attempt.
                if (!stepTwo.IsUnauthorizedError())
                {
                    await this.ShowFailureAsync(stepTwo, Alerts.LoginAuthenticationCodeFailedAlert);
                    return;
                }

                if (!await this.DialogService.DisplayAlert(Alerts.LoginFailedAlertTitle, Alerts.LoginAuthenticationCodeFailedAlert, Buttons.ResendAuthenticationCode, Buttons.Cancel))
                {
                    return;
                }

                stepOne = await this.app.ApiService.LoginStepOneAsync(request);
                // A failed resend shows nothing here; the check at the top of the next pass
                // reports it.
                if (!stepOne.HasError)
                {
                    await this.DialogService.DisplayAlert(Alerts.LoginTitle, Alerts.LoginResendAuthenticationCodeAlert, Buttons.OK);
                }
            }
        }

        private Task ShowFailureAsync(ApiServiceResponse response, string refusedMessage)
        {
            // Refusals, and failures with no error, show the given text; other errors show the
            // server's error text. For example, step one with no code sent and no error shows
            // refusedMessage.
            var message = response.IsUnauthorizedError() || !response.HasError ? refusedMessage : response.GetResponseError();

            return this.DialogService.DisplayAlert(Alerts.LoginFailedAlertTitle, message, Buttons.OK);
        }

        private async Task SignInAsync(LoginStepTwoResponse response)
        {
            var session = this.app.Session;
            session.DeviceToken = response.DeviceToken;
            session.UserId = response.UserId;
            session.Permissions = response.Permissions;
            session.LifeSavingRules = response.LifeSavingRules;
            session.OffenceTypesList = response.OffenceTypesList;
            this.app.SaveSession();

            await this.Navigation.PushNewRootPageAsync(new HomePage());
        }

        private static bool IsWebLink(string text) =>
            Uri.TryCreate(text, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
    }
}
