using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using VALMETRO.App.Android;
using VALMETRO.App.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALMETRO.Tests
{
    /// <summary>
    /// One run of the app as the program starts it: MainActivity on the host stand-in, with its own
    /// data folder, against the server stand-in on a free loopback port. The test's thread is the
    /// app's main thread: what the app posts to it runs, one at a time, while the test waits.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        public const string Email = "inspecteur@voorbeeld.nl";
        public const string Password = "Spoor-2026";

        private readonly SynchronizationContext testContext = SynchronizationContext.Current;
        private readonly HashSet<Page> appeared = new HashSet<Page>();

        public AppRun()
        {
            this.DataFolder = Path.Combine(Path.GetTempPath(), "valmetro-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("VALMETRO_DATA_DIR", this.DataFolder);
            FormsAppCompatActivity.ClearDialogs();
            this.Server = MobileApiServer.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            this.Server.StartAsync().GetAwaiter().GetResult();
            this.ServerUrl = this.Server.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First() + "/";
            SynchronizationContext.SetSynchronizationContext(new MainLoop());
        }

        public WebApplication Server { get; }

        public string ServerUrl { get; }

        public string DataFolder { get; }

        public VALMETRO.App.App App => (VALMETRO.App.App)Application.Current;

        public Page CurrentPage => ((NavigationPage)Application.Current.MainPage).CurrentPage;

        /// <summary>
        /// Whether the current page has appeared: after a navigation, pages appear once the main thread gets to them.
        /// </summary>
        public bool HasAppeared => this.appeared.Contains(this.CurrentPage);

        public void Start()
        {
            Android.App.Activity.Launch<MainActivity>();
            this.appeared.Add(this.CurrentPage);
            Application.Current.PageAppearing += (sender, page) => this.appeared.Add(page);
            Application.Current.PageDisappearing += (sender, page) => this.appeared.Remove(page);
        }

        /// <summary>
        /// Starts the app and logs in through the login page.
        /// </summary>
        public HomePage StartLoggedIn(string email = Email)
        {
            this.Start();
            AccountTests.LogIn(this, email, Password);
            Until(() => this.HasAppeared);
            return Assert.IsType<HomePage>(this.CurrentPage);
        }

        /// <summary>
        /// Taps the home tile with this caption and waits until its work is done.
        /// </summary>
        public void Tap(string tile)
        {
            var home = (HomePage)((NavigationPage)Application.Current.MainPage).RootPage;
            home.ViewModel.Actions.Single(a => a.Text == tile && a.IsVisible).Command.Execute(null);
            Until(() => !home.ViewModel.IsBusy && this.HasAppeared);
        }

        public void Answer(string text) => FormsAppCompatActivity.Answer(text);

        /// <summary>
        /// The message of the last alert, sheet or prompt shown.
        /// </summary>
        public string LastDialog => FormsAppCompatActivity.Shown.LastOrDefault()?.Message;

        /// <summary>
        /// Waits for the app's asynchronous work to reach the given state.
        /// </summary>
        public static void Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            var loop = SynchronizationContext.Current as MainLoop;
            while (!done())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "the app did not get there in time");
                if (loop == null || !loop.RunNext())
                {
                    Thread.Sleep(5);
                }
            }
        }

        /// <summary>
        /// The outcome of the app's work, waited for on the main thread.
        /// </summary>
        public static T Await<T>(Task<T> task)
        {
            Await((Task)task);
            return task.Result;
        }

        public static void Await(Task task)
        {
            Until(() => task.IsCompleted);
            task.GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(this.testContext);
            this.Server.StopAsync().GetAwaiter().GetResult();
            if (Directory.Exists(this.DataFolder))
            {
                Directory.Delete(this.DataFolder, true);
            }
        }

        /// <summary>
        /// The main thread's queue: continuations and posted work wait in it until the test waits.
        /// </summary>
        private sealed class MainLoop : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback Callback, object State)> work = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => this.work.Enqueue((d, state));

            public bool RunNext()
            {
                if (!this.work.TryDequeue(out var next))
                {
                    return false;
                }

                next.Callback(next.State);
                return true;
            }
        }
    }
}
