// Host stand-in for Xamarin.Forms.Platform.Android's Forms.Init and ExportRendererAttribute (not served
// here): Forms.Init installs a headless Forms platform (RuntimePlatform "Android"). The main thread is
// the thread that calls Init: work for it from another thread is posted to that thread's
// SynchronizationContext (run at once when it has none), and animations end at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The assembly of the activity that called Init: the head, with its generated Resource class.
        /// </summary>
        internal static Assembly ResourceAssembly { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            ResourceAssembly = activity?.GetType().Assembly;
            Device.PlatformServices = new HostPlatformServices(Thread.CurrentThread, SynchronizationContext.Current);
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
            // On a device every assembly of the app is loaded; here the head's references are.
            LoadReferences(ResourceAssembly, new HashSet<string>());
            // Renderers, effects ([ExportEffect], [ResolutionGroupName]) and [Dependency] services of
            // the loaded assemblies, as the Android platform registers them.
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        private static void LoadReferences(Assembly assembly, HashSet<string> seen)
        {
            foreach (var name in assembly?.GetReferencedAssemblies() ?? new AssemblyName[0])
            {
                if (seen.Add(name.Name) && !name.Name.StartsWith("System") && !name.Name.StartsWith("Microsoft"))
                {
                    LoadReferences(Assembly.Load(name), seen);
                }
            }
        }

        private sealed class HostPlatformServices : IPlatformServices
        {
            private static readonly HttpClient Http = new HttpClient();
            private static readonly HashSet<Timer> Timers = new HashSet<Timer>();
            private readonly Thread mainThread;
            private readonly SynchronizationContext mainContext;

            public HostPlatformServices(Thread mainThread, SynchronizationContext mainContext)
            {
                this.mainThread = mainThread;
                this.mainContext = mainContext;
            }

            public bool IsInvokeRequired => Thread.CurrentThread != mainThread;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action)
            {
                if (IsInvokeRequired && mainContext != null)
                    mainContext.Post(_ => action(), null);
                else
                    action();
            }

            public Ticker CreateTicker() => new HostTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                {
                    var hash = new StringBuilder();
                    foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
                        hash.Append(b.ToString("x2"));
                    return hash.ToString();
                }
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Medium: return 16;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Header: return 96;
                    case NamedSize.Title: return 24;
                    case NamedSize.Subtitle: return 16;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                HttpResponseMessage response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => new HostStorage();

            public void OpenUriAction(Uri uri) => Console.WriteLine("OPEN " + uri);

            /// <summary>
            /// A real timer: the callback runs on the main thread after each interval until it returns false.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => BeginInvokeOnMainThread(() =>
                {
                    if (callback())
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else
                        lock (Timers) Timers.Remove(timer);
                }));
                lock (Timers) Timers.Add(timer);
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }

            public void QuitApplication() => Console.WriteLine("QUIT");

            /// <summary>
            /// Nothing native to measure: a native view asks for up to 100 x 40.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
                => new SizeRequest(new Size(Math.Min(100, widthConstraint), Math.Min(40, heightConstraint)));
        }

        /// <summary>
        /// Animations are switched off, as on a phone whose animator duration scale is 0: they end at once.
        /// </summary>
        private sealed class HostTicker : Ticker
        {
            public override bool SystemEnabled => false;

            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }

        private sealed class HostDeviceInfo : DeviceInfo
        {
            public HostDeviceInfo()
            {
                CurrentOrientation = DeviceOrientation.Portrait;
            }

            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(PixelScreenSize.Width / ScalingFactor, PixelScreenSize.Height / ScalingFactor);

            public override double ScalingFactor => 2.625;
        }

        /// <summary>
        /// The device styles (the keys of Device.Styles) as label styles with the named sizes above.
        /// </summary>
        private sealed class HostSystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                var styles = new (string Key, NamedSize Size)[]
                {
                    ("TitleStyle", NamedSize.Title),
                    ("SubtitleStyle", NamedSize.Subtitle),
                    ("BodyStyle", NamedSize.Body),
                    ("CaptionStyle", NamedSize.Caption),
                    ("ListItemTextStyle", NamedSize.Default),
                    ("ListItemDetailTextStyle", NamedSize.Small),
                };
                var resources = new ResourceDictionary();
                foreach (var (key, size) in styles)
                    resources[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) } } };
                return resources;
            }
        }

        /// <summary>
        /// Forms' own storage (e.g. its image cache) in a folder inside the data folder.
        /// </summary>
        private sealed class HostStorage : IIsolatedStorageFile
        {
            private static string PathOf(string path)
                => System.IO.Path.Combine(global::Android.App.Application.Context.FilesDir.AbsolutePath, ".forms", path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(PathOf(path)));

            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(PathOf(path)));

            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(PathOf(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(PathOf(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(PathOf(path)));
                return Task.FromResult<Stream>(new FileStream(PathOf(path), mode, access, share));
            }
        }
    }
}
