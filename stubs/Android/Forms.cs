// Stand-in: Xamarin.Forms' Android platform set-up, Forms.Init (Xamarin.Forms.Platform.Android). The
// headless platform runs the app's Xamarin.Forms code on the phone's main thread: its queue and timers,
// named sizes, the app's assemblies for [assembly: Dependency] and [ExportRenderer], opened addresses
// reported on the phone, animations that finish at once, and Xamarin.Forms' own dialogs asked on the phone.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Phone;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        static readonly object dialogs = new object();
        static bool initialized;

        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (initialized)
                return;
            initialized = true;
            Device.PlatformServices = new PhoneServices();
            Device.Info = new PhoneScreen();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            MessagingCenter.Subscribe<Page, AlertArguments>(dialogs, Page.AlertSignalName, Alert);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(dialogs, Page.ActionSheetSignalName, ActionSheet);
            MessagingCenter.Subscribe<Page, PromptArguments>(dialogs, Page.PromptSignalName, Prompt);
        }

        static async void Alert(Page page, AlertArguments alert)
        {
            var buttons = new[] { alert.Accept, alert.Cancel }.Where(b => b != null).ToArray();
            var answer = await Handset.Ask(alert.Accept == null ? "alert" : "confirm", alert.Title, alert.Message, buttons);
            alert.SetResult(alert.Accept != null && answer == alert.Accept);
        }

        static async void ActionSheet(Page page, ActionSheetArguments sheet)
        {
            var buttons = new[] { sheet.Destruction }.Concat(sheet.Buttons).Concat(new[] { sheet.Cancel }).Where(b => b != null).ToArray();
            sheet.SetResult(await Handset.Ask("action sheet", sheet.Title, null, buttons));
        }

        static async void Prompt(Page page, PromptArguments prompt)
        {
            var answer = await Handset.Ask("prompt", prompt.Title, prompt.Message, prompt.Accept, prompt.Cancel);
            prompt.SetResult(answer == prompt.Cancel ? null : answer == prompt.Accept ? prompt.InitialValue ?? "" : answer);
        }

        sealed class PhoneServices : IPlatformServices
        {
            static readonly HttpClient http = new HttpClient();

            public bool IsInvokeRequired => !MainThread.IsMainThread;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Always light in this stub. Xamarin.Forms on Android follows the system's dark mode
            /// setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => MainThread.Post(action);

            public void StartTimer(TimeSpan interval, Func<bool> callback) => MainThread.StartTimer(interval, callback);

            public Ticker CreateTicker() => new InstantTicker();

            /// <summary>The assemblies loaded in the app's process, as Android's platform gives them.</summary>
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToArray();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return useOldSizes ? 9 : 10;
                    case NamedSize.Small: return useOldSizes ? 12 : 14;
                    case NamedSize.Medium: return useOldSizes ? 14 : 17;
                    case NamedSize.Large: return useOldSizes ? 18 : 22;
                    case NamedSize.Body: case NamedSize.Subtitle: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Header: return 96;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
                return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => new AppFiles();

            public void OpenUriAction(Uri uri) =>
                Android.App.Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.OriginalString)).AddFlags(ActivityFlags.NewTask));

            public void QuitApplication() => (Context as Android.App.Activity)?.Finish();

            /// <summary>
            /// Always an empty size request in this stub. Xamarin.Forms on Android measures the
            /// native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        }

        /// <summary>Animations end at the next turn of the main thread, at their final values.</summary>
        sealed class InstantTicker : Ticker
        {
            protected override void EnableTimer() => MainThread.Post(SendFinish);

            protected override void DisableTimer() { }
        }

        sealed class PhoneScreen : DeviceInfo
        {
            /// <summary>
            /// A fixed 1080x1920 screen in this stub, rather than the display's real size.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => Android.Util.DisplayMetrics.PhoneDensity;
        }

        sealed class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                var styles = new ResourceDictionary();
                foreach (var key in new[] { Device.Styles.TitleStyleKey, Device.Styles.SubtitleStyleKey, Device.Styles.BodyStyleKey,
                    Device.Styles.CaptionStyleKey, Device.Styles.ListItemTextStyleKey, Device.Styles.ListItemDetailTextStyleKey })
                    styles[key] = new Style(typeof(Label));
                return styles;
            }
        }

        /// <summary>The app's own files on the phone.</summary>
        sealed class AppFiles : IIsolatedStorageFile
        {
            static string Full(string path) => Path.Combine(Handset.DataFolder, "files", path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
