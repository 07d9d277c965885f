/*
 * Code-behind for a claim-status page with two tabs (latest cases and past year) and a picker for
 * the member whose claims are listed; it drives a ClaimStatusPageVM that it creates and binds.
 * Each load follows the same sequence: empty the relevant lists, assign a fresh CancelTokenSource,
 * await GetClaimStatus, then copy the tab's list into ClaimStatusList if it has items.
 * OnDisappearing cancels the current token source, and OnAppearing loads claims and members only
 * when their collections are null or empty. Tapping a claim copies the selected member's number
 * onto it and opens a detail page chosen by its BackGrdColor.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using System;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimStatusPage : ContentPage
    {
        protected ClaimStatusPageVM claimStatusPageVM;
        
        public ClaimStatusPage()
        {
            InitializeComponent();
            claimStatusPageVM = new ClaimStatusPageVM(Navigation);
            BindingContext = claimStatusPageVM;
            On<iOS>().SetUseSafeArea(true);

            // The selected member starts as one built from stored Settings values, so
            // SelectedItem_Tapped can read MemberNo even before the user picks anyone.
            claimStatusPageVM.PolicyRelationshipSelected = new MemberInquiryForClaimResponseModel
            {
                MemberFirstNameTh= Settings.GeneralFirstName,
                MemberLastNameTh=Settings.GeneralLastName,
                MemberFirstNameEn=Settings.GeneralEnglishName,
                MemberLastNameEn=Settings.GeneralSureNameEnglish,
                MemberNo=Settings.GeneralMemberNo
            };
            
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // A cancelled token source stays cancelled, so a new one is needed after
                // OnDisappearing has cancelled the previous one.
                claimStatusPageVM.CancelTokenSource = new CancellationTokenSource();

                // Loading only on a null or empty list means that returning from a detail page
                // keeps the claims already shown instead of fetching them again.
                if (claimStatusPageVM.ClaimStatusList != null)
                {
                    if (!claimStatusPageVM.ClaimStatusList.Any())
                    {
                        await claimStatusPageVM.GetClaimStatus();
                       
                    }
                }
                else
                {
                    await claimStatusPageVM.GetClaimStatus();
                   
                }

                // Members are fetched in the same way: a collection that already has entries is
                // left as it is.
                if (claimStatusPageVM.PolicyRelationshipCollection != null)
                {
                    if (!claimStatusPageVM.PolicyRelationshipCollection.Any())
                    {
                        await claimStatusPageVM.GetMemberReleted();
                        return;
                    }
                }
                else
                {
                    await claimStatusPageVM.GetMemberReleted();
                    
                }

                
            }
            catch (Exception)
            {

                
            }
            
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                // This cancels whatever source the last load assigned; any exception, for example
                // one from a source that was never created, is swallowed.
                claimStatusPageVM.CancelTokenSource.Cancel();
            }
            catch(Exception)
            {


            }
        }

        private async void ListClaimStatus_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
                return;

            // Clearing SelectedItem removes the highlight and raises ItemSelected again with a
            // null item, which the check above returns on.
            var item = e.SelectedItem;
            // mandatory
            ((Xamarin.Forms.ListView)sender).SelectedItem = null;
        }

        private async void LatestItems_Tapped(object sender, EventArgs e)
        {
            // The list is emptied first so the old tab's rows vanish while the new data loads.
            claimStatusPageVM.ClaimStatusList = new System.Collections.ObjectModel.ObservableCollection<Result>();

            // The active tab gets a #150F96 background with white text, and the other tab gets the
            // inverse. Retrospective_Tapped applies the same pair of colours the other way round.
            tabLatestItems.BackgroundColor = Xamarin.Forms.Color.FromHex("#150F96");
            tabRetrospective.BackgroundColor = Xamarin.Forms.Color.FromHex("#FFFFFF");
            lblLatestItm.TextColor = Xamarin.Forms.Color.FromHex("#FFFFFF");
            lblRetro.TextColor = Xamarin.Forms.Color.FromHex("#150F96");
            claimStatusPageVM.IsTabLatestItems = true;
            claimStatusPageVM.IsTabRetrospective = false;

            claimStatusPageVM.eventTracker.SendEvent("claim_status_5latest_case");

            claimStatusPageVM.ClaimLastList = new System.Collections.ObjectModel.ObservableCollection<Result>();

            claimStatusPageVM.CancelTokenSource = new CancellationTokenSource();
            await claimStatusPageVM.GetClaimStatus();

            // ClaimStatusList is replaced by a copy of ClaimLastList only when ClaimLastList has
            // items after the call. Otherwise it stays the empty collection set at the top.
            if (claimStatusPageVM.ClaimLastList.Any())
            {
                claimStatusPageVM.ClaimStatusList = new System.Collections.ObjectModel.ObservableCollection<Result>(claimStatusPageVM.ClaimLastList);
            }
           
        }

        private async void Retrospective_Tapped(object sender, EventArgs e)
        {
            claimStatusPageVM.ClaimStatusList = new System.Collections.ObjectModel.ObservableCollection<Result>();

            tabLatestItems.BackgroundColor = Xamarin.Forms.Color.FromHex("#FFFFFF");
            tabRetrospective.BackgroundColor = Xamarin.Forms.Color.FromHex("#150F96");
            lblLatestItm.TextColor = Xamarin.Forms.Color.FromHex("#150F96");
            lblRetro.TextColor = Xamarin.Forms.Color.FromHex("#FFFFFF");
            claimStatusPageVM.IsTabLatestItems = false;
            claimStatusPageVM.IsTabRetrospective = true;

           claimStatusPageVM.eventTracker.SendEvent("claim_status_past1year_case");

            claimStatusPageVM.ClaimYearList = new System.Collections.ObjectModel.ObservableCollection<Result>();

            claimStatusPageVM.CancelTokenSource = new CancellationTokenSource();
            await claimStatusPageVM.GetClaimStatus();

            // The past-year tab does the same with ClaimYearList. If that list is still empty, the
            // display stays empty.
            if (claimStatusPageVM.ClaimYearList.Any())
            {
                claimStatusPageVM.ClaimStatusList = new System.Collections.ObjectModel.ObservableCollection<Result>(claimStatusPageVM.ClaimYearList);
            }

        }

        private void RetrospectiveStatus_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
                return;

            var item = e.SelectedItem;
            // mandatory
            ((Xamarin.Forms.ListView)sender).SelectedItem = null;
        }

        private void Insured_Tapped(object sender, EventArgs e)
        {
            // Each tap flips the visibility of the member list: true becomes false and false
            // becomes true.
            if (claimStatusPageVM.IsShowPolicyList)
            {
                claimStatusPageVM.IsShowPolicyList = false;
            }
            else
            {
                claimStatusPageVM.IsShowPolicyList = true;
            }
            
        }

        private async void InsuredSelected_Tapped(object sender, EventArgs e)
        {
            var item = (sender as StackLayout).BindingContext as MemberInquiryForClaimResponseModel;
            if (item == null)
                return;

            // Picking the member already selected only closes the list and does not reload
            // anything.
            if(item == claimStatusPageVM.PolicyRelationshipSelected)
            {
                claimStatusPageVM.IsShowPolicyList = false;
                return;
            }
            else
            {
                // All three lists are reset so that no claims belonging to the previous member
                // remain. The new member is stored before GetClaimStatus runs.
                claimStatusPageVM.ClaimStatusList = new System.Collections.ObjectModel.ObservableCollection<Result>();
                claimStatusPageVM.ClaimLastList = new System.Collections.ObjectModel.ObservableCollection<Result>();
                claimStatusPageVM.ClaimYearList = new System.Collections.ObjectModel.ObservableCollection<Result>();

                claimStatusPageVM.PolicyRelationshipSelected = item;
                claimStatusPageVM.IsShowPolicyList = false;
                claimStatusPageVM.CancelTokenSource = new CancellationTokenSource();
                await claimStatusPageVM.GetClaimStatus();
            }


            

        }


        private async void SelectedItem_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Any exception here, including one from a sender not bound to a Result, is
                // caught, and the tap then does nothing.
                var item = (sender as Grid).BindingContext as Result;

                // The claim gets the currently selected member's number before it is passed to a
                // detail page.
                item.MemberNo = claimStatusPageVM.PolicyRelationshipSelected.MemberNo;


                // The colour string picks the detail page. #FF6600 opens DetailsCaseNoPage only
                // when claimStatus is "ClaimApprove", and any other colour or status leads to no
                // navigation.
                if (item.BackGrdColor == "#7ACB00")
                {
                    await Navigation.PushAsync(new DetailsCaseNoPage(item));
                }
                else if (item.BackGrdColor == "#808887")
                {
                    await Navigation.PushAsync(new DetailsCaseNoGrayPage(item));
                }
                else if (item.BackGrdColor == "#01C1D6")
                {
                    await Navigation.PushAsync(new DetailsCaseNoBluePage(item));
                }
                else if(item.BackGrdColor == "#FF6600" && item.claimStatus == "ClaimApprove" )
                {
                    await Navigation.PushAsync(new DetailsCaseNoPage(item));
                }
                else if(item.BackGrdColor == "#FFB617" )
                {
                    await Navigation.PushAsync(new DetailsCaseNoOrangePage (item));
                }

            }
            catch (Exception ex)
            {


            }



        }

    }
}
