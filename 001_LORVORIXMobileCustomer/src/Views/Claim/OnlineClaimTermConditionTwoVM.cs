/*
 * Runs the second claim-consent page: the Continue button is enabled only when both the part-one
 * consent from the previous page (Constants.ConsentClaimPart1) and this page's Part23Flag are
 * Accept. ValidatedFunc restyles the button from those two states, and ContinueCommandAsync
 * re-checks them before acting. On Continue, the code marks the shared claim request as agreed and
 * rearranges the navigation stack so the user lands on the claim submission page. It then posts
 * consent parts 1–3 for version "Claim_1" to the server and, on a response, records parts 2 and 3
 * in Settings.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    /// <summary>
    /// OnlineClaimTermConditionTwoVM
    /// </summary>
    public class OnlineClaimTermConditionTwoVM : BaseViewModel
    {
        /// <summary>
        /// OnlineClaimTermConditionTwoVM
        /// </summary>
        public OnlineClaimTermConditionTwoVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            this.BackCommand = new DelegateCommand(BackCommandAsync);
            this.ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }

        /// <summary>
        /// Consent state for parts two and three. The setter does not re-evaluate the button, so
        /// ValidatedFunc must be called after this changes.
        /// </summary>
        ConsentState _Part23Flag;
        /// <summary>
        /// Part23Flag
        /// </summary>
        public ConsentState Part23Flag
        {
            get => _Part23Flag;
            set
            {
                if (_Part23Flag != value)
                {
                    _Part23Flag = value;
                    OnPropertyChanged("Part23Flag");
                }
            }
        }

        /// <summary>
        /// Continue starts disabled, matching the grey colour and arrow defaults of the next three
        /// fields.
        /// </summary>
        bool _ContinueBtnState = false;
        /// <summary>
        /// ContinueBtnState
        /// </summary>
        public bool ContinueBtnState
        {
            get => _ContinueBtnState;
            set
            {
                if (_ContinueBtnState != value)
                {
                    _ContinueBtnState = value;
                    OnPropertyChanged("ContinueBtnState");
                }
            }
        }

        Color _ContinueBtnColor = Color.FromHex("#D7D7D7");
        /// <summary>
        /// ContinueBtnColor
        /// </summary>
        public Color ContinueBtnColor
        {
            get => _ContinueBtnColor;
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged("ContinueBtnColor");
                }
            }
        }

        Color _ContinueBtnColorText = Color.FromHex("#AFAFAF");
        /// <summary>
        /// ContinueBtnColorText
        /// </summary>
        public Color ContinueBtnColorText
        {
            get => _ContinueBtnColorText;
            set
            {
                if (_ContinueBtnColorText != value)
                {
                    _ContinueBtnColorText = value;
                    OnPropertyChanged("ContinueBtnColorText");
                }
            }
        }

        string _ContinueBtnArrow = "lightGrayArrow.png";
        /// <summary>
        /// ContinueBtnArrow
        /// </summary>
        public string ContinueBtnArrow
        {
            get => _ContinueBtnArrow;
            set
            {
                if (_ContinueBtnArrow != value)
                {
                    _ContinueBtnArrow = value;
                    OnPropertyChanged("ContinueBtnArrow");
                }
            }
        }

        bool _PartVisible;
        /// <summary>
        /// PartVisible
        /// </summary>
        public bool PartVisible
        {
            get => _PartVisible;
            set
            {
                if (_PartVisible != value)
                {
                    _PartVisible = value;
                    OnPropertyChanged("PartVisible");
                }
            }
        }

        /// <summary>
        /// BackCommand
        /// </summary>
        public DelegateCommand BackCommand { get; }
        /// <summary>
        /// ContinueCommand
        /// </summary>
        public DelegateCommand ContinueCommand { get; }

        private async void ContinueCommandAsync(object obj)
        {
            // All five conditions must hold. The colour comparison passes only after ValidatedFunc
            // has applied its enabled colour, and FlagClick blocks a second tap while the awaits
            // below are still running.
            if (Constants.ConsentClaimPart1 == ConsentState.Accept && Part23Flag == ConsentState.Accept
                && ContinueBtnState == true && ContinueBtnColor == Color.FromHex("#150F96") && FlagClick == true)
            {
                // Cleared before the first await so repeated taps cannot start a second navigation
                // or a second consent post.
                FlagClick = false;

                // Marks the claim request shared through Constants as agreed before the submission
                // page is created.
                Constants.ObjClaimRequestModel.agreement = true;
                Constants.ClaimMemberNo = string.Empty;
                // Removes the page just below this one. For a stack [Home, TermsOne, TermsTwo]
                // with Count 3, index 1 removes TermsOne, leaving [Home, TermsTwo].
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                // Inserting before the current top and then popping gives [Home, Submission,
                // TermsTwo], then [Home, Submission], so Back from the submission page skips both
                // terms pages.
                Navigation.InsertPageBefore(new ClaimSubmissionPageOne(), Navigation.NavigationStack.Last());
                await Navigation.PopAsync();
                // Sent after the pop, so the consent post happens while the submission page is
                // already showing.
                await SendConsentAsync(string.Empty, string.Empty);

                // Restores tap handling. SendConsentAsync catches its own exceptions, so a failed
                // post does not stop this line from running.
                FlagClick = true;
            }
        }

        /// <summary>
        /// method for Validate Form
        /// </summary>
        public async void ValidatedFunc()
        {
            // Both consents must be Accept for the enabled look. These colour values must stay
            // identical to the one compared in ContinueCommandAsync, or Continue will never act.
            if ((Constants.ConsentClaimPart1 == ConsentState.Accept && Part23Flag == ConsentState.Accept))
            {
                ContinueBtnState = true;
                ContinueBtnColor = Color.FromHex("#150F96");
                ContinueBtnColorText = Color.FromHex("#FFFFFF");
                ContinueBtnArrow = "arrow.png";
            }
            else
            {
                ContinueBtnState = false;
                ContinueBtnColor = Color.FromHex("#D7D7D7");
                ContinueBtnColorText = Color.FromHex("#AFAFAF");
                ContinueBtnArrow = "lightGrayArrow.png";
            }
        }

        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Send Consent
        /// </summary>
        public async Task SendConsentAsync(string idCard, string passport)
        {
            try
            {
                // When the device is offline, nothing is sent and nothing is queued for later.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // Runs the API call on a thread pool thread. UI work is done only through
                    // Device.BeginInvokeOnMainThread in the callback.
                    await Task.Run(async () =>
                    {

                        if (_businessCode != null)
                        {
                            // The user id is parsed from Settings into a Guid. A malformed value
                            // throws, and the catch below discards the exception, so nothing is
                            // sent.
                            await _businessCode.SaveConsentApi(new ConsentRequestModel
                            {
                                UserID = new Guid(Settings.GeneralAccessUserId),
                                UserStatusType = UserStatus.Member,
                                MemberNo = Settings.GeneralMemberNo,
                                IdCardNo = string.Empty,
                                PassportNo = string.Empty,
                                MobileNo = string.Empty,
                                Email = string.Empty,
                                ConsentList = new List<ConsentDataModel>
                                {
                                    new ConsentDataModel
                                    {
                                        // All three parts are posted as accepted under the same
                                        // version, so part one is sent again here together with
                                        // parts two and three.
                                        ConsentVersion = "Claim_1",
                                        Part = 1,
                                        AcceptFlag = "Y",
                                    },
                                    new ConsentDataModel
                                    {
                                        ConsentVersion = "Claim_1",
                                        Part = 2,
                                        AcceptFlag = "Y",
                                    },
                                    new ConsentDataModel
                                    {
                                        ConsentVersion = "Claim_1",
                                        Part = 3,
                                        AcceptFlag = "Y",
                                    }
                                }
                            }, async (resObj) =>
                            {
                                var response = resObj as ConsentResponseModel;
                                // Settings are written on the main thread. The first terms page
                                // reads these three values to decide whether this page can be
                                // skipped next time.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    if (response != null)
                                    {
                                        Settings.GeneralCurrentConsentClaimOnlinePart2 = "Y";
                                        Settings.GeneralCurrentConsentClaimOnlinePart3 = "Y";
                                        Settings.GeneralCurrentConsentClaimVersion = "Claim_1";
                                    }
                                });

                            }, async (objj) =>
                            {
                            });
                        }
                    }).ConfigureAwait(false);
                }
            }
            catch (Exception ee)
            {

            }
        }
    }
}
