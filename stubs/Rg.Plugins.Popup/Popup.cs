// Stand-in: Rg.Plugins.Popup. A real popup stack above the app's pages: pushing shows a popup (it appears,
// with the app as its parent), popping removes it (it disappears); the phone shows the top popup and sends
// the back key to it first. No native view is drawn, so there is nothing to animate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(Context context, Bundle bundle) { }

        /// <summary>Gives the back key to the top popup; runs the handler when no popup is open.</summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            var top = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (top == null)
            {
                backPressedHandler?.Invoke();
                return false;
            }
            if (!top.SendBackButtonPressed())
                PopupNavigation.Instance.RemovePageAsync(top);
            return true;
        }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;

        // A popup is not one of the app's modal pages: unless a popup handles the back key itself, the
        // popup stack closes it.
        protected override bool OnBackButtonPressed() => false;
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        internal static readonly PopupStackImplementation Stack = new PopupStackImplementation();

        public static IPopupNavigation Instance => Stack;

        public static Task PushAsync(PopupPage page, bool animate = true) => Stack.PushAsync(page, animate);

        public static Task PopAsync(bool animate = true) => Stack.PopAsync(animate);
    }

    sealed class PopupStackImplementation : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => stack.ToList();

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            stack.Add(page);
            // Above the app's main page: the popup finds the app's resources, and its Navigation is the app's,
            // also after it closes (popups navigate on once they have closed themselves).
            page.Parent = (Element)Application.Current?.MainPage ?? Application.Current;
            page.IsPlatformEnabled = true; // shown: its DisplayAlert calls reach the phone
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true) =>
            stack.Count == 0 ? Task.FromException(new InvalidOperationException("No popup is open.")) : RemovePageAsync(stack.Last(), animate);

        public async Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
                await RemovePageAsync(stack.Last(), animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (!stack.Remove(page))
                return Task.FromException(new InvalidOperationException("The page is not in the popup stack."));
            page.SendDisappearing();
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true) =>
            PopupNavigation.Stack.PushAsync(page, animate);

        public static Task PopAllPopupAsync(this INavigation sender, bool animate = true) =>
            PopupNavigation.Instance.PopAllAsync(animate);
    }
}

namespace Rg.Plugins.Popup.Animations
{
    // Imported by the app, nothing used from it.
    static class PopupAnimationsNamespace { }
}

namespace Rg.Plugins.Popup.Events
{
    // Imported by the app, nothing used from it.
    static class PopupEventsNamespace { }
}
