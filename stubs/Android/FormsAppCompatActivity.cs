// Host stand-in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity (not served here): it shows
// the app headless. LoadApplication sets Application.Current, enables the platform for every page,
// starts the app and makes the shown page appear; after a navigation change, pages appear and disappear
// from the main thread's queue (at once when it has none), as Android's fragment transactions make them;
// a popped page leaves its navigation stack when the transition ends, a moment later, as Android's
// navigation renderer makes it. Each alert, action sheet and prompt is printed on one line and answered
// from Answers (the text of the button to press, or the text typed in a prompt), else with its cancel
// (or only) button and a cancelled prompt; Shown lists them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private static readonly List<ShownDialog> shown = new List<ShownDialog>();
        private static FormsAppCompatActivity current;
        private readonly HashSet<Page> hooked = new HashSet<Page>();
        private List<Page> onScreen = new List<Page>();
        private Application application;
        private SynchronizationContext mainContext;
        private bool showPosted;

        /// <summary>
        /// Host only: the answers to the next alerts, sheets and prompts, in order; null cancels.
        /// An answer is read when its dialog shows, so it can be what the user reads by then.
        /// </summary>
        public static ConcurrentQueue<Func<string>> Answers { get; } = new ConcurrentQueue<Func<string>>();

        public static void Answer(string text) => Answers.Enqueue(() => text);

        public static void Answer(Func<string> text) => Answers.Enqueue(text);

        private static string NextAnswer() => Answers.TryDequeue(out var answer) ? answer?.Invoke() : null;

        /// <summary>
        /// Host only: the alerts, sheets and prompts shown so far, oldest first.
        /// </summary>
        public static IReadOnlyList<ShownDialog> Shown
        {
            get { lock (shown) return shown.ToArray(); }
        }

        /// <summary>
        /// Host only: forgets the shown dialogs and the answers not used yet.
        /// </summary>
        public static void ClearDialogs()
        {
            lock (shown) shown.Clear();
            while (Answers.TryDequeue(out _))
            {
            }
        }

        protected void LoadApplication(Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            current?.Unload();
            current = this;
            this.application = application;
            mainContext = SynchronizationContext.Current;
            Application.Current = application;

            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => OnAlert(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => OnActionSheet(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => OnPrompt(args));
            application.PropertyChanged += OnPropertyChanged;
            application.DescendantAdded += OnDescendantAdded;
            application.ModalPushed += OnModalChanged;
            application.ModalPopped += OnModalChanged;
            foreach (Element element in application.Descendants())
                OnDescendantAdded(application, new ElementEventArgs(element));

            application.SendStart();
            ShowPages();
        }

        private void Unload()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            application.PropertyChanged -= OnPropertyChanged;
            application.DescendantAdded -= OnDescendantAdded;
            application.ModalPushed -= OnModalChanged;
            application.ModalPopped -= OnModalChanged;
            foreach (Page page in hooked)
            {
                page.PropertyChanged -= OnPropertyChanged;
                page.DescendantAdded -= OnDescendantAdded;
                if (page is INavigationPageController navigation)
                    navigation.PopRequested -= OnPopRequested;
            }
            hooked.Clear();
        }

        /// <summary>
        /// What a renderer does for an element it draws: the element's platform is enabled (pending
        /// alerts of a page are sent then), and a page's navigation is followed.
        /// </summary>
        private void OnDescendantAdded(object sender, ElementEventArgs e)
        {
            if (e.Element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            if (e.Element is Page page && hooked.Add(page))
            {
                page.PropertyChanged += OnPropertyChanged;
                page.DescendantAdded += OnDescendantAdded;
                if (page is INavigationPageController navigation)
                    navigation.PopRequested += OnPopRequested;
                foreach (Element element in page.Descendants())
                    OnDescendantAdded(page, new ElementEventArgs(element));
            }
        }

        /// <summary>
        /// The renderer ends a pop on a timer, after the page's transition.
        /// </summary>
        private static void OnPopRequested(object sender, NavigationRequestedEventArgs e) => e.Task = EndTransitionAsync();

        private static async Task<bool> EndTransitionAsync()
        {
            await Task.Delay(1);
            return true;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage) || e.PropertyName == nameof(NavigationPage.CurrentPage)
                || e.PropertyName == nameof(FlyoutPage.Detail) || e.PropertyName == nameof(FlyoutPage.Flyout))
                PostShowPages();
        }

        private void OnModalChanged(object sender, EventArgs e) => PostShowPages();

        /// <summary>
        /// A navigation change shows its pages once the main thread's queue reaches it, not inside the change.
        /// </summary>
        private void PostShowPages()
        {
            if (mainContext == null)
            {
                ShowPages();
                return;
            }
            if (showPosted)
                return;
            showPosted = true;
            mainContext.Post(_ =>
            {
                showPosted = false;
                if (current == this)
                    ShowPages();
            }, null);
        }

        /// <summary>
        /// The pages on screen: the top modal page, else the main page, with the current page of each
        /// navigation or tabbed page and the flyout and detail of a flyout page in it.
        /// </summary>
        private static IEnumerable<Page> OnScreen(Page page)
        {
            if (page == null)
                return Enumerable.Empty<Page>();
            IEnumerable<Page> inner = page is FlyoutPage flyout ? OnScreen(flyout.Flyout).Concat(OnScreen(flyout.Detail))
                : page is IPageContainer<Page> container ? OnScreen(container.CurrentPage)
                : Enumerable.Empty<Page>();
            return new[] { page }.Concat(inner);
        }

        /// <summary>
        /// Pages that left the screen disappear, pages that came on it appear, as Android's page
        /// renderers make them when they are detached and attached.
        /// </summary>
        private void ShowPages()
        {
            Page top = application.NavigationProxy.ModalStack.LastOrDefault() ?? application.MainPage;
            List<Page> before = onScreen;
            List<Page> now = OnScreen(top).ToList();
            onScreen = now;
            foreach (Page page in now)
                OnDescendantAdded(application, new ElementEventArgs(page));
            foreach (Page page in before.Where(p => !now.Contains(p)))
                ((IPageController)page).SendDisappearing();
            foreach (Page page in now.Where(p => !before.Contains(p)))
                if (onScreen.Contains(page))
                    ((IPageController)page).SendAppearing();
        }

        private static string Next(string fallback, IEnumerable<string> buttons, out string note)
        {
            note = "";
            string answer = NextAnswer();
            if (answer == null)
                return fallback;
            if (buttons.Contains(answer))
                return answer;
            note = $" (no button \"{answer}\")";
            return fallback;
        }

        private static void Record(string kind, string title, string message, string answer, string line)
        {
            Console.WriteLine(line);
            lock (shown) shown.Add(new ShownDialog(kind, title, message, answer));
        }

        private static void OnAlert(AlertArguments args)
        {
            string pressed = Next(args.Cancel, new[] { args.Accept, args.Cancel }.Where(b => b != null), out string note);
            Record("ALERT", args.Title, args.Message, pressed,
                $"ALERT {args.Title} | {args.Message} | {args.Accept}/{args.Cancel} -> {pressed}{note}");
            args.SetResult(pressed != null && pressed == args.Accept);
        }

        private static void OnActionSheet(ActionSheetArguments args)
        {
            var buttons = (args.Buttons ?? Enumerable.Empty<string>()).ToList();
            string pressed = Next(args.Cancel, buttons.Concat(new[] { args.Cancel, args.Destruction }).Where(b => b != null), out string note);
            Record("SHEET", args.Title, null, pressed,
                $"SHEET {args.Title} | {string.Join("/", buttons)} | {args.Cancel}/{args.Destruction} -> {pressed}{note}");
            args.SetResult(pressed);
        }

        private static void OnPrompt(PromptArguments args)
        {
            string typed = NextAnswer();
            if (typed != null && args.MaxLength >= 0 && typed.Length > args.MaxLength)
                typed = typed.Substring(0, args.MaxLength);
            Record("PROMPT", args.Title, args.Message, typed,
                $"PROMPT {args.Title} | {args.Message} | {args.Accept}/{args.Cancel} -> " + (typed == null ? "(cancelled)" : "\"" + typed + "\""));
            args.SetResult(typed);
        }

        public sealed class ShownDialog
        {
            internal ShownDialog(string kind, string title, string message, string answer)
            {
                Kind = kind;
                Title = title;
                Message = message;
                Answer = answer;
            }

            /// <summary>
            /// ALERT, SHEET or PROMPT.
            /// </summary>
            public string Kind { get; }
            public string Title { get; }
            public string Message { get; }

            /// <summary>
            /// The button pressed, or the text typed in a prompt (null: cancelled).
            /// </summary>
            public string Answer { get; }

            public override string ToString() => $"{Kind} {Title} | {Message} -> {Answer}";
        }
    }
}
