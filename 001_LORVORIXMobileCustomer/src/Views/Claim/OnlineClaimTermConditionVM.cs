/*
 * Runs the first claim-consent page, where the user accepts part one (Part1Flag). ValidatedFunc
 * styles the Continue button, and ContinueCommandAsync stores the acceptance in Constants for the
 * second page. It then asks the server, through GetConsentAsync, whether parts two or three of
 * "Claim_1" were already given. If the server or the locally stored Settings show parts two and
 * three, the second page is skipped: the user goes straight to the claim submission page, and only
 * part one is posted via SendConsentAsync. Otherwise OnlineClaimTermConditionPageTwo is pushed,
 * and that page finishes the consent.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    /// <summary>
    /// OnlineClaimTermConditionVM
    /// </summary>
    public class OnlineClaimTermConditionVM : BaseViewModel
    {
        /// <summary>
        /// OnlineClaimTermConditionVM
        /// </summary>
        public OnlineClaimTermConditionVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;

            this.BackCommand = new DelegateCommand(BackCommandAsync);
            this.AcceptTermsConditionsCommand = new DelegateCommand(AcceptTermsConditionsCommandAsync);
            this.ContinueCommand = new DelegateCommand(ContinueCommandAsync);
        }

        /// <summary>
        /// Part-one consent state. ValidatedFunc must be called after it changes, because the
        /// setter does not update the button.
        /// </summary>
        ConsentState _Part1Flag;
        /// <summary>
        /// Part1Flag
        /// </summary>
        public ConsentState Part1Flag
        {
            get => _Part1Flag;
            set
            {
                if (_Part1Flag != value)
                {
                    _Part1Flag = value;
                    OnPropertyChanged("Part1Flag");
                }
            }
        }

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

        /// <summary>
        /// Set to true only by GetConsentAsync. Nothing here sets it back to false, so once true it
        /// stays true for this view model.
        /// </summary>
        bool _ConsentTelemedFlag;
        /// <summary>
        /// ConsentTelemedFlag
        /// </summary>
        public bool ConsentTelemedFlag
        {
            get => _ConsentTelemedFlag;
            set
            {
                if (_ConsentTelemedFlag != value)
                {
                    _ConsentTelemedFlag = value;
                    OnPropertyChanged("ConsentTelemedFlag");
                }
            }
        }

        /// <summary>
        /// BackCommand
        /// </summary>
        public DelegateCommand BackCommand { get; }
        /// <summary>
        /// AcceptTermsConditionsCommand
        /// </summary>
        public DelegateCommand AcceptTermsConditionsCommand { get; }
        /// <summary>
        /// ContinueCommand
        /// </summary>
        public DelegateCommand ContinueCommand { get; }

        private async void AcceptTermsConditionsCommandAsync(object obj)
        {

        }

        private async void ContinueCommandAsync(object obj)
        {
            // The colour comparison only passes after ValidatedFunc has applied its enabled
            // colour. FlagClick prevents re-entry while the awaits run.
            if (Part1Flag == ConsentState.Accept && ContinueBtnState == true 
                && ContinueBtnColor == Color.FromHex("#150F96") && FlagClick == true)
            {
                FlagClick = false;

                // Stored in shared Constants because the second page checks it together with its
                // own Part23Flag.
                Constants.ConsentClaimPart1 = ConsentState.Accept;

                Constants.ClaimMemberNo = string.Empty;
                // GetConsentAsync sets ConsentTelemedFlag from an action it posts to the main
                // thread, not directly from this await.
                await GetConsentAsync();
                // Server-side consent to part two or three lets the user bypass the second page.
                if (this.ConsentTelemedFlag == true)
                {
                    Constants.ObjClaimRequestModel.agreement = true;

                    // Stack [Home, TermsOne] becomes [Home, Submission, TermsOne], and after the
                    // pop [Home, Submission]. The terms page is replaced by the submission page.
                    Navigation.InsertPageBefore(new ClaimSubmissionPageOne(), Navigation.NavigationStack.Last());
                    await Navigation.PopAsync();
                    await SendConsentAsync(string.Empty, string.Empty);

                }
                else if (Settings.GeneralCurrentConsentClaimVersion == "Claim_1" && Settings.GeneralCurrentConsentClaimOnlinePart2 == "Y" && Settings.GeneralCurrentConsentClaimOnlinePart3 == "Y")
                {
                    // Fallback check on locally stored Settings, which the second page writes
                    // after a successful consent post. All three values must match exactly, with
                    // version "Claim_1" and both parts "Y".
                    Constants.ObjClaimRequestModel.agreement = true;

                    Navigation.InsertPageBefore(new ClaimSubmissionPageOne(), Navigation.NavigationStack.Last());
                    await Navigation.PopAsync();
                    await SendConsentAsync(string.Empty, string.Empty);

                }
                else
                {
                    // This page stays on the stack. The second page later removes it by taking the
                    // entry below itself.
                    await Navigation.PushAsync(new OnlineClaimTermConditionPageTwo());
                }


                // Restored after whichever branch ran. If navigation throws, it is not restored
                // here.
                FlagClick = true;
            }
        }

        /// <summary>
        /// method for Validate Form
        /// </summary>
        public async void ValidatedFunc()
        {
            // Only part one decides the button here. The enabled colour must match the value
            // checked in ContinueCommandAsync.
            if (Part1Flag == ConsentState.Accept)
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
                // Offline devices skip the post silently.
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {

                        if (_businessCode != null)
                        {
                            // Posts only part one. Parts two and three were already on record for
                            // the branches that call this.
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
                                        ConsentVersion = "Claim_1",
                                        Part = 1,
                                        AcceptFlag = "Y",
                                    }
                                }
                            }, async (resObj) =>
                            {
                                var response = resObj as ConsentResponseModel;
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    if (response != null)
                                    {
                                        // Set on the main thread when the response is a
                                        // ConsentResponseModel. A null or different response type
                                        // leaves it unchanged.
                                        Constants.SendConsentClaimPart1 = true;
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

        /// <summary>
        /// Get Consent
        /// </summary>
        public async Task GetConsentAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    await Task.Run(async () =>
                    {

                        if (_businessCode != null)
                        {
                            
                            // Asks for the consents recorded under version "Claim_1". The result
                            // is read only when it is an ObservableCollection of
                            // ConsentDataResponseModel.
                            await _businessCode.GetConsentApi("Claim_1", async (resObj) =>
                            {
                                var response = resObj as ObservableCollection<ConsentDataResponseModel>;
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    if (response != null)
                                    {
                                        // For example, parts [1, 3] set the flag, while parts [1]
                                        // or an empty list leave it as it was.
                                        if (response.Any(o => o.Part == 2 || o.Part == 3))
                                        {
                                            this.ConsentTelemedFlag = true;
                                        }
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
                // Re-enables tap handling if the request setup throws, although
                // ContinueCommandAsync also sets FlagClick after its branches.
                FlagClick = true;
            }
        }

    }
}
