/*
 * Drives an FAQ screen with a row of category headers above an accordion-style list of questions.
 * The view model loads the categories each time the page appears. Tapping a header marks it with
 * the selected colour, copies that category's Sub items into TempFaqList and collapses them all.
 * Selecting or tapping a question toggles its answer and closes every other question, so at most
 * one answer is open. Each handler changes the model flags in place and then rebinds the affected
 * list.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.FAQ
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAQPage : ContentPage
    {
        protected FAQPageVM faqPageVM;
        public FAQPage()
        {
            InitializeComponent();

            // The view model receives this page's Navigation and becomes the binding context for
            // the XAML bindings.
            faqPageVM = new FAQPageVM(this.Navigation);
            BindingContext = faqPageVM;

            On<iOS>().SetUseSafeArea(true);
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance, so returning to the page reloads the categories
            // before the headers are rebound.
            await faqPageVM.GetFAQList();

            LvTabHeader.ItemsSource = null;
            LvTabHeader.ItemsSource = faqPageVM.AllFaqList;
        }
        void LvFAQ_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises this event again with a null item, and this
            // return ends that second call.
            if (e.SelectedItem == null)
            {
                return;
            }
            ((Xamarin.Forms.ListView)sender).SelectedItem = null;

            Models.FaqSubModel CurrItem = e.SelectedItem as Models.FaqSubModel;

            // The state is read from CurrItem before the loop changes it. Tapping an open question
            // closes it, and tapping a closed one opens it. Every other question is closed either
            // way.
            foreach (Models.FaqSubModel model in faqPageVM.TempFaqList)
            {
                if (CurrItem.Id == model.Id)
                {
                    if (CurrItem.IsImgUp)
                    {
                        model.IsImgUp = false;
                        model.IsImgDown = true;
                        model.IsAnswerVisible = false;
                    }
                    else
                    {
                        model.IsImgUp = true;
                        model.IsImgDown = false;
                        model.IsAnswerVisible = true;
                    }
                }
                else
                {
                    model.IsImgUp = false;
                    model.IsImgDown = true;
                    model.IsAnswerVisible = false;
                }
            }
            // Setting the source to null first makes the ListView reload, because assigning the
            // same collection again would not count as a change.
            LvFAQ.ItemsSource = null;
            LvFAQ.ItemsSource = faqPageVM.TempFaqList;
        }

        void TabHeader_Tapped(object sender, EventArgs e)
        {
            headerScroll.ScrollToAsync(sender as Grid, ScrollToPosition.Center, true);

            Models.FaqModel selectedTab = (sender as Grid).BindingContext as Models.FaqModel;

            foreach (Models.FaqModel faq in faqPageVM.AllFaqList)
            {
                // Only the header whose Id matches the tapped one gets the first colour, and all
                // the others get the second.
                if (selectedTab.Id == faq.Id)
                {
                    faq.HeaderBGColors = Color.FromHex("#150F96");
                }
                else
                {
                    faq.HeaderBGColors = Color.FromHex("#AFAFAF");
                }
            } 
            LvTabHeader.ItemsSource = null;
            LvTabHeader.ItemsSource = faqPageVM.AllFaqList;
           
            Models.FaqModel TmpSeletedTab = faqPageVM.AllFaqList.Where(x => x.Id == selectedTab.Id).FirstOrDefault();
            // The chosen category's Sub items go into a new collection for the question list, and
            // the loop below collapses each of them.
            faqPageVM.TempFaqList = new System.Collections.ObjectModel.ObservableCollection<Models.FaqSubModel>(TmpSeletedTab.Sub);

            foreach (Models.FaqSubModel model in faqPageVM.TempFaqList)
            {
                model.IsImgDown = true;
                model.IsImgUp = false;
                model.IsAnswerVisible = false;
            }
            LvFAQ.ItemsSource = null;
            LvFAQ.ItemsSource = faqPageVM.TempFaqList;
        }

        void FaqQuestionGrid_Tapped(object sender, System.EventArgs e)
        {
            Models.FaqSubModel CurrItem = (sender as Grid).BindingContext as Models.FaqSubModel;

            // This applies the same toggle rule as LvFAQ_ItemSelected, but for taps on the
            // question row itself.
            foreach (Models.FaqSubModel model in faqPageVM.TempFaqList)
            {
                if (CurrItem.Id == model.Id)
                {
                    if (CurrItem.IsImgUp)
                    {
                        model.IsImgUp = false;
                        model.IsImgDown = true;
                        model.IsAnswerVisible = false;
                    }
                    else
                    {
                        model.IsImgUp = true;
                        model.IsImgDown = false;
                        model.IsAnswerVisible = true;
                    }
                }
                else
                {
                    model.IsImgUp = false;
                    model.IsImgDown = true;
                    model.IsAnswerVisible = false;
                }
            }
            LvFAQ.ItemsSource = null;
            LvFAQ.ItemsSource = faqPageVM.TempFaqList;
        }
    }
}
