// Stand-in: Xamarin.Forms.Platform.Android's activity, renderer base classes and app links. The activity
// runs the app: it makes it current, sends it Start / Sleep / Resume with the activity's lifecycle, hands
// it app links, goes back through its pages and sends Appearing / Disappearing to the page on screen
// whenever that changes, as the renderers would. Renderers are never created: there is no native screen.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        Application application;
        List<Page> shown = new List<Page>();
        bool created, started, stopped, refreshing;

        /// <summary>
        /// Never read in this stub. Xamarin.Forms inflates these layout resources for its tabs and
        /// toolbar.
        /// </summary>
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            created = true;
        }

        protected void LoadApplication(Application application)
        {
            if (!created)
                throw new InvalidOperationException("Activity OnCreate was not called prior to loading the application. Did you forget a base.OnCreate call?");
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            Xamarin.Forms.Application.SetCurrentApplication(application);
            application.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Xamarin.Forms.Application.MainPage)) Refresh(); };
            application.ModalPushed += (s, e) => Refresh();
            application.ModalPopped += (s, e) => Refresh();
            Refresh();
            CheckForAppLink(Intent);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (application != null && !started)
                application.SendStart();
            else if (application != null && stopped)
                application.SendResume();
            started = application != null;
            stopped = false;
        }

        protected override void OnStop()
        {
            base.OnStop();
            stopped = true;
            application?.SendSleep();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            CheckForAppLink(intent);
        }

        /// <summary>The top modal page, else the main page, handles Back; a modal page that doesn't is closed.</summary>
        public override void OnBackPressed()
        {
            var modal = application?.NavigationProxy.ModalStack.LastOrDefault();
            if (modal != null && !modal.SendBackButtonPressed())
                application.NavigationProxy.PopModalAsync();
            else if (modal == null && application?.MainPage?.SendBackButtonPressed() != true)
                base.OnBackPressed();
        }

        void CheckForAppLink(Intent intent)
        {
            if (intent?.Action == Intent.ActionView && !string.IsNullOrWhiteSpace(intent.DataString))
                application?.SendOnAppLinkRequestReceived(new Uri(intent.DataString));
        }

        /// <summary>The pages on screen: the top modal page (else the main page) and the pages it shows, outermost first.</summary>
        IEnumerable<Page> OnScreen()
        {
            var page = application.NavigationProxy.ModalStack.LastOrDefault() ?? application.MainPage;
            for (; page != null; page = (page as IPageContainer<Page>)?.CurrentPage ?? (page as FlyoutPage)?.Detail ?? (page as MasterDetailPage)?.Detail)
                yield return page;
        }

        /// <summary>Once the current work is done, tells the pages that left the screen and those that came on.</summary>
        void Refresh()
        {
            if (refreshing)
                return;
            refreshing = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                refreshing = false;
                var now = OnScreen().ToList();
                foreach (var page in shown.Except(now).Reverse())
                {
                    page.PropertyChanged -= PageChanged;
                    page.SendDisappearing();
                }
                foreach (var page in now.Except(shown))
                {
                    page.PropertyChanged += PageChanged;
                    page.IsPlatformEnabled = true;
                    page.SendAppearing();
                }
                shown = now;
            });
        }

        void PageChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NavigationPage.CurrentPage) || e.PropertyName == nameof(FlyoutPage.Detail))
                Refresh();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement NewElement { get; }
        public TElement OldElement { get; }
    }

    public abstract class FormsViewGroup : global::Android.Views.ViewGroup
    {
        protected FormsViewGroup() { }

        protected FormsViewGroup(Context context) : base(context) { }
    }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup where TElement : VisualElement
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use VisualElementRenderer(Context) instead.")]
        protected VisualElementRenderer() { }

        protected VisualElementRenderer(Context context) : base(context) { }

        /// <summary>
        /// Never set in this stub, so Element and Control stay null. Xamarin.Forms sets them when
        /// it creates the renderer for an element.
        /// </summary>
        public TElement Element { get; private set; }

        /// <summary>
        /// Never called in this stub. Xamarin.Forms calls it when the renderer is given its element
        /// and when that element is replaced.
        /// </summary>
        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : global::Android.Views.View
    {
        [Obsolete]
        protected ViewRenderer() { }

        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }
    }

    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context) { }
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(Context context) : base(context) { }
    }

    public class ImageRenderer : ViewRenderer<Image, global::Android.Widget.ImageView>
    {
        public ImageRenderer(Context context) : base(context) { }
    }

    public class PickerRenderer : ViewRenderer<Picker, global::Android.Widget.EditText>
    {
        public PickerRenderer(Context context) : base(context) { }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use EntryRenderer(Context) instead.")]
        public EntryRenderer() { }
    }

    public class EditorRenderer : ViewRenderer<Editor, FormsEditText>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use EditorRenderer(Context) instead.")]
        public EditorRenderer() { }
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use ListViewRenderer(Context) instead.")]
        public ListViewRenderer() { }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((int)(self.A * 255) << 24 | (int)(self.R * 255) << 16 | (int)(self.G * 255) << 8 | (int)(self.B * 255));
    }
}

namespace Xamarin.Forms.Platform.Android.AppLinks
{
    public class AndroidAppLinks
    {
        /// <summary>App links reach the app through its activity's intents; there is no app index to set up.</summary>
        public static void Init(Activity activity) { }
    }
}
