/*
 * Renders a white, padded stack with one generated item per entry in the bound BenifitsList, and
 * lets a tap on a benefit's header expand or collapse it. A tap flips the arrow and opened flags,
 * then refreshes that entry in the parent view model's list on the main thread and sends a
 * tracking event.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.CareCard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LhbTemplate : ContentView
    {
        public LhbTemplate()
        {

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            BackgroundColor = Color.White;
            var benefitsLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(20)
            };
            benefitsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new TemplateBinding("BindingContext.BenifitsList"));
            BindableLayout.SetItemTemplate(benefitsLayout, new DataTemplate(LoadBenefitTemplate));
            Content = benefitsLayout;
        }

        private object LoadBenefitTemplate() => CreateBenefitItem();

        private void BenefitHead_Tapped(object sender, EventArgs e)
        {
            // Assumes the sender is a Grid whose BindingContext is a Benefit.
            var benefit = (sender as Grid).BindingContext as Benefit;
            if (benefit.IsDownImgVisible)
            {
                benefit.IsDownImgVisible = false;
                benefit.IsUpImageVisible = true;
                benefit.IsItemOpened = true;
            }
            else
            {
                benefit.IsDownImgVisible = true;
                benefit.IsUpImageVisible = false;
                benefit.IsItemOpened = false;
            }
            UpdateCollapse(benefit);
        }
        void UpdateCollapse(Benefit bind)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Requires the parent's BindingContext to be a CareCardMainPageVM.
                var tempData = ((CareCardMainPageVM)Parent.BindingContext);
                var records = tempData.BenifitsList;
                var ind = records.IndexOf(bind);
                // Removing and reinserting at the same index (for example 2) keeps the order but
                // signals a change, so the layout can rebuild that row.
                records.Remove(bind);
                records.Insert(ind, bind);
                //Tracking
                var data = new Dictionary<string, string>{
                    { "coverage_id",bind.benefitId },
                    { "coverage_type_th",bind.benefitTypeTh },
                    { "coverage_type_en",bind.benefitTypeEn }
                };
                tempData.eventTracker.SendEvent("coverage_benefit", data);
            });
        }
    }
}
