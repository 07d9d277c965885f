using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using Acr.UserDialogs;
using GalaSoft.MvvmLight.Ioc;
using LORVORIX.MobileCustomer.BusinessCode;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views
{
    /// <summary>
    /// Base of the app's view models: change notification for the bindings, the page's navigation,
    /// the business calls registered at start-up, the dialogs, the token pages cancel when they
    /// leave, and the flag that stops a second tap while the first one runs.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The IBusinessCode registered in SimpleIoc at start-up, or null before that.
        /// </summary>
        public IBusinessCode _businessCode;

        public INavigation Navigation { get; set; }

        public IUserDialogs UserDialog { get; } = UserDialogs.Instance;

        public CancellationTokenSource CancelTokenSource { get; set; } = new CancellationTokenSource();

        public bool FlagClick { get; set; } = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public BaseViewModel() : this(null)
        {
        }

        public BaseViewModel(INavigation navigation)
        {
            Navigation = navigation;
            if (SimpleIoc.Default.IsRegistered<IBusinessCode>())
                _businessCode = SimpleIoc.Default.GetInstance<IBusinessCode>();
        }

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
