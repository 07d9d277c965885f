// Stand-in: Acr.UserDialogs. Alerts, confirmations, action sheets and the loading indicator show on the
// phone (Phone.Handset), and the awaited ones complete with the answer the user gives there.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Phone;

namespace Acr.UserDialogs
{
    public interface IProgressDialog
    {
        void Hide();
    }

    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons);
        void ShowLoading();
        void HideLoading();
        IProgressDialog Loading();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; } = new PhoneDialogs();

        /// <summary>
        /// The activity is ignored in this stub. Acr.UserDialogs' Android Init keeps it to show its
        /// dialogs over.
        /// </summary>
        public static void Init(Activity activity) { }
    }

    sealed class PhoneDialogs : IUserDialogs
    {
        sealed class Shown : IDisposable, IProgressDialog
        {
            public void Hide() => Handset.HideLoading();
            /// <summary>
            /// Disposing does nothing in this stub. In Acr.UserDialogs, disposing the returned
            /// handle dismisses the dialog.
            /// </summary>
            public void Dispose() { }
        }

        static bool Is(string answer, string text) => text != null && string.Equals(answer?.Trim(), text, StringComparison.OrdinalIgnoreCase);

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            Handset.Ask("alert", title, message, okText ?? "OK");
            return new Shown();
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null) =>
            Handset.Ask("alert", title, message, okText ?? "OK");

        public async Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            okText = okText ?? "OK";
            cancelText = cancelText ?? "Cancel";
            var answer = await Handset.Ask("confirm", title, message, okText, cancelText);
            return Is(answer, okText) || !Is(answer, cancelText) && Is(answer, "OK");
        }

        public async Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            var shown = (buttons ?? new string[0]).Concat(new[] { destructive, cancel }).Where(b => b != null).ToArray();
            var answer = await Handset.Ask("action sheet", title, null, shown);
            return shown.FirstOrDefault(b => Is(answer, b)) ?? cancel;
        }

        public void ShowLoading() => Handset.ShowLoading(null);

        public void HideLoading() => Handset.HideLoading();

        public IProgressDialog Loading()
        {
            Handset.ShowLoading(null);
            return new Shown();
        }
    }
}
