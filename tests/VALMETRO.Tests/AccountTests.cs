/*
 * Drives the login page of a fresh AppRun as a user would, then checks which page the app ends on
 * and which dialogs it showed. ChooseServer opens the hidden server choice and fills both links,
 * and LogIn builds on it by typing the credentials, setting the answer for the code prompt and
 * pressing the login button. LogIn then waits until the home page appears or the page stops being
 * busy. Tests that call run.Start a second time check what survives a restart: a login is kept,
 * while a logout drops the session but keeps the chosen server. Dialog texts are compared with
 * Alerts resources, which the theory looks up by name.
 */
using System;
using System.Linq;
using MobileApiServer;
using VALMETRO.App.Controls;
using VALMETRO.App.Pages;
using VALMETRO.App.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace VALMETRO.Tests
{
    /// <summary>
    /// Log in, choose the server, forgot password, log out, and a start with a saved session.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Seven quick taps on the header show the server choice; the custom links are typed in.
        /// </summary>
        private static LoginPage ChooseServer(AppRun run, string apiUrl = null)
        {
            // The cast only works while the login page is showing, so call this right after a
            // start with no saved session.
            var page = (LoginPage)run.CurrentPage;
            var header = ((Grid)page.Content).Children.OfType<Header>().First();
            var tap = header.GestureRecognizers.OfType<TapGestureRecognizer>().First();
            // The test expects seven taps to reveal the extra link fields, and the assert below
            // checks that they did.
            for (var i = 0; i < 7; i++)
            {
                tap.SendTapped(header);
            }

            Assert.True(page.ViewModel.IsExtendedUrlVisible);
            // Without an apiUrl the test server's own link is used; the portal link is the test
            // server's link plus portal/, which the forgot-password test relies on.
            page.FindByName<Entry>("ApiUrlEntry").Text = apiUrl ?? run.ServerUrl;
            page.FindByName<Entry>("PortalUrlEntry").Text = run.ServerUrl + "portal/";
            return page;
        }

        /// <summary>
        /// The credentials, then the login button; the code prompt is answered with what the
        /// server sent, unless another code is given.
        /// </summary>
        internal static void LogIn(AppRun run, string email, string password, string apiUrl = null, Func<string> code = null)
        {
            var page = ChooseServer(run, apiUrl);
            page.FindByName<Entry>("UserNameEntry").Text = email;
            page.FindByName<Entry>("PasswordEntry").Text = password;
            // The answer is set before the button is pressed because the code prompt opens inside
            // the login command; by default it reads the code the test server last sent to this
            // email when the prompt asks for it.
            FormsAppCompatActivity.Answer(code ?? (() => run.Server.State().LastSentCode(email)));

            page.FindByName<Button>("LoginButton").Command.Execute(null);
            // This waits for either outcome: home on success, or the view model leaving its busy
            // state on failure, so failing logins return too.
            AppRun.Until(() => run.CurrentPage is HomePage || !page.ViewModel.IsBusy);
        }

        [Fact]
        public void LoggingInThroughTheCustomServerKeepsTheSessionAndShowsHome()
        {
            using (var run = new AppRun())
            {
                run.Start();
                Assert.False(((LoginPage)run.CurrentPage).ViewModel.IsExtendedUrlVisible);

                LogIn(run, AppRun.Email, AppRun.Password);

                var home = Assert.IsType<HomePage>(run.CurrentPage);
                // A stack holding a single page means the home page replaced the login page rather
                // than being pushed on top of it.
                Assert.Single(((NavigationPage)Application.Current.MainPage).Navigation.NavigationStack);
                Assert.Contains(home.ViewModel.Actions, a => a.Text == Buttons.LogoutUser && a.IsVisible);
                Assert.Contains("AppCheckInCheckOut", run.App.Session.Permissions);

                // Starting again works as a restart, which should open home from the saved session
                // and keep the custom server link.
                run.Start();

                Assert.IsType<HomePage>(run.CurrentPage);
                Assert.Equal(run.ServerUrl, run.App.Server.ApiUrl);
                Assert.True(run.App.Session.IsLoggedIn);
            }
        }

        [Theory]
        [InlineData("", AppRun.Password, null, nameof(Alerts.LoginEnterCredentials))]
        [InlineData(AppRun.Email, AppRun.Password, "ftp://server", nameof(Alerts.InvalidServerLinks))]
        [InlineData(AppRun.Email, "fout", null, nameof(Alerts.LoginFailedAlert))]
        [InlineData(AppRun.Email, AppRun.Password, "wrong code", nameof(Alerts.LoginAuthenticationCodeFailedAlert))]
        public void AFailedLoginSaysWhyAndStaysOnTheLoginPage(string email, string password, string badInput, string expected)
        {
            using (var run = new AppRun())
            {
                run.Start();

                // Each bad input goes to its own slot: an ftp link replaces the API link, and
                // 'wrong code' makes the prompt answer 000000 instead of the sent code. The other
                // rows keep the defaults; the row with password fout, for example, gets the right
                // code but the wrong password.
                LogIn(run, email, password, badInput?.StartsWith("ftp") == true ? badInput : null, badInput == "wrong code" ? () => "000000" : null);

                Assert.IsType<LoginPage>(run.CurrentPage);
                // The expected text is looked up by resource name, which lets the rows name their
                // alerts with nameof.
                Assert.Contains(FormsAppCompatActivity.Shown, d => d.Message == Alerts.ResourceManager.GetString(expected));
                Assert.False(run.App.Session.IsLoggedIn);
            }
        }

        [Fact]
        public void AfterAWrongCodeANewOneCanBeSent()
        {
            using (var run = new AppRun())
            {
                run.Start();
                // The answers are given in the order the test expects the dialogs: the wrong code
                // first, then the resend choice on the failure alert, then OK; LogIn's own answer
                // then supplies the newly sent code.
                run.Answer("000000");
                run.Answer(Buttons.ResendAuthenticationCode);
                run.Answer(Buttons.OK);

                LogIn(run, AppRun.Email, AppRun.Password);

                Assert.IsType<HomePage>(run.CurrentPage);
                Assert.Contains(FormsAppCompatActivity.Shown, d => d.Message == Alerts.LoginResendAuthenticationCodeAlert);
            }
        }

        [Fact]
        public void ForgotPasswordOpensThePortalPage()
        {
            using (var run = new AppRun())
            {
                run.Start();
                var page = ChooseServer(run);
                // The forgot-password link is the only Link in the same StackLayout as the login
                // button.
                var link = ((StackLayout)page.FindByName<Button>("LoginButton").Parent).Children.OfType<Link>().Single();

                link.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(link);

                // This is polled with Until rather than checked at once. The expected link is the
                // typed portal link plus account/forgotpassword.
                AppRun.Until(() => Xamarin.Essentials.Browser.LastOpenedUri?.ToString() == run.ServerUrl + "portal/account/forgotpassword");
            }
        }

        [Fact]
        public void ForgotPasswordOnANewPhoneAsksForTheServerLinks()
        {
            using (var run = new AppRun())
            {
                run.Start();
                var page = (LoginPage)run.CurrentPage;
                var link = ((StackLayout)page.FindByName<Button>("LoginButton").Parent).Children.OfType<Link>().Single();

                // No server was chosen, so the links are missing and the app is expected to refuse
                // with an alert instead of opening a browser.
                link.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(link);

                AppRun.Until(() => run.LastDialog == Alerts.InvalidServerLinks);
                // The test checks for the same instance, not merely a LoginPage, so the tap must
                // not navigate at all.
                Assert.Same(page, run.CurrentPage);
            }
        }

        [Fact]
        public void LoggingOutAfterTheConfirmClearsTheSession()
        {
            using (var run = new AppRun())
            {
                run.Start();
                LogIn(run, AppRun.Email, AppRun.Password);
                var logout = ((HomePage)run.CurrentPage).ViewModel.Actions.Single(a => a.Text == Buttons.LogoutUser);

                // The Yes must be queued before the command runs, because the confirmation opens
                // inside it.
                run.Answer(Buttons.Yes);
                logout.Command.Execute(null);
                AppRun.Until(() => run.CurrentPage is LoginPage);

                // The confirmation being the last dialog means no other alert followed the logout.
                Assert.Equal(Alerts.LogoutConfirm, FormsAppCompatActivity.Shown.Last().Message);
                run.Start();
                Assert.IsType<LoginPage>(run.CurrentPage);
                // Logging out clears the session, but the chosen server link stays for the next
                // login.
                Assert.Equal(run.ServerUrl, run.App.Server.ApiUrl);
            }
        }
    }
}
