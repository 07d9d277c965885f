/*
 * View model for a terms-and-conditions page that shows consent states and lets the user navigate
 * back. GetConsentAsync checks connectivity, then asks the business layer for the "Reg_1" consent
 * data on a background task. The result is marshalled to the main thread, where the part 2 entry
 * sets Part2Flag and is stored in settings as "Y" or "N". The property setters raise change
 * notifications only when a value actually changes, so bound views see just real updates.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Pages;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.TermsCondition
{
    public class TermsAndConditionsViewPageVM : BaseViewModel
    {

        #region ** Field **
        string _IsPage;
        ConsentState _Part1Flag;
        ConsentState _Part2Flag;
        #endregion ------------------------------------ /** End Region Field **/

        #region ** Constructor **
        /// <summary>
        /// The navigation passed in is kept so BackCommand can pop the page off this stack.
        /// </summary>
        public TermsAndConditionsViewPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }
        #endregion ------------------------------------ /** End Region Constructor **/


        #region ** Public Property **
        public string IsPage
        {
            get
            {
                return _IsPage;
            }
            set
            {
                // Assigning the current value again is a no-op and raises no PropertyChanged
                // event.
                if (_IsPage != value)
                {
                    _IsPage = value;
                    OnPropertyChanged("IsPage");
                }
            }
        }

        public ConsentState Part1Flag
        {
            get
            {
                return _Part1Flag;
            }
            set
            {
                if (_Part1Flag != value)
                {
                    _Part1Flag = value;
                    OnPropertyChanged("Part1Flag");
                }
            }
        }

        public ConsentState Part2Flag
        {
            get
            {
                return _Part2Flag;
            }
            set
            {
                if (_Part2Flag != value)
                {
                    _Part2Flag = value;
                    OnPropertyChanged("Part2Flag");
                }
            }
        }
        #endregion * **********************************  /** End Region Public Property **/

        #region ** Public command **

        public DelegateCommand BackCommand { get; }
        /// <summary>
        /// Being async void, this matches the command's callback shape. Its awaited pop cannot be
        /// awaited by the caller.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        #endregion ------------------------------------ /** End Region Public Command **/

        #region ** Method **

        public async Task GetConsentAsync()
        {
            try
            {
                // With no connection the method returns at once and leaves the flags and settings
                // as they were.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {

                    // ConfigureAwait(false) means the code after this await need not resume on the
                    // UI thread. Property changes are therefore pushed to the main thread
                    // explicitly below.
                    await Task.Run(async () =>
                    {
                        // _businessCode is checked here because nothing in this class assigns it.
                        if (_businessCode != null)
                        {
                            // The second callback passed to GetConsentApi is empty. Any outcome it
                            // receives leaves the page state untouched.
                            await _businessCode.GetConsentApi("Reg_1", async (resObj) =>
                            {
                                try
                                {

                                    // Part2Flag raises PropertyChanged for bound views, so it is
                                    // set on the main thread.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        try
                                        {

                                            // A result of any other type becomes null, and nothing
                                            // is updated.
                                            ObservableCollection<ConsentDataResponseModel> response = resObj as ObservableCollection<ConsentDataResponseModel>;
                                            if (response != null)
                                            {
                                                // The Any check guarantees FirstOrDefault below
                                                // finds an entry. If several part 2 entries exist,
                                                // the first one wins.
                                                if (response.Any(o => o.Part == 2))
                                                {
                                                    // Only the exact string "Y" counts as accepted. Any
                                                    // other value, such as "N" or "y", maps to
                                                    // Reject.
                                                    Part2Flag = response.FirstOrDefault(o => o.Part == 2).AcceptFlag.Equals("Y") ? ConsentState.Accept : ConsentState.Reject;
                                                    // This stores the normalized state, not the raw
                                                    // flag. For example, AcceptFlag "y" gives Reject and
                                                    // is saved as "N".
                                                    Helpers.Settings.GeneralCurrentConsentRegisterPart2 = Part2Flag == ConsentState.Accept ? "Y" : "N";
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {

                                        }
                                    });
                                }
                                catch (Exception ex)
                                {

                                }
                            },
                            async (objj) =>
                            {
                            }
                            );
                        }
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {

            }

        }
        #endregion ------------------------------------ /** End Region Method **/
    }
}
