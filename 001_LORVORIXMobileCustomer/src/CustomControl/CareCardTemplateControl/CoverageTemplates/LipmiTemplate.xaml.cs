/*
 * Toggles a tapped benefit header between open and closed by flipping three flags on the Benefit
 * bound to it. It then puts that item back at its own index in the parent view model's list and
 * sends a tracking event with the coverage id and type names.
 */
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.CareCard;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LipmiTemplate : ContentView
    {
        public LipmiTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The down-image flag decides the direction, and all three flags are always set together.
        /// </summary>
        void BenefitHead_Tapped(System.Object sender, System.EventArgs e)
        {
            var bind = (sender as Grid).BindingContext as Benefit;
            if (bind.IsDownImgVisible)
            {
                bind.IsDownImgVisible = false;
                bind.IsUpImageVisible = true;
                bind.IsItemOpened = true;


            }
            else
            {
                bind.IsDownImgVisible = true;
                bind.IsUpImageVisible = false;
                bind.IsItemOpened = false;
            }
            UpdateCollapse(bind);

        }


        void UpdateCollapse(Benefit bind)
        {
            // Both the list change and the tracking event run on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {

                // The cast needs the parent's binding context to be a CareCardMainPageVM, or it
                // throws.
                CareCardMainPageVM vm = (CareCardMainPageVM)this.Parent.BindingContext;
                // An item at index 3 is removed and inserted again at 3, so the order is
                // unchanged.
                var items = vm.BenifitsList; int i = items.IndexOf(bind); items.Remove(bind); items.Insert(i, bind);
                var attributes = new Dictionary<string, string>
                {
                    {"coverage_id",bind.benefitId },
                    {"coverage_type_th",bind.benefitTypeTh },
                    {"coverage_type_en",bind.benefitTypeEn },
                };
                vm.eventTracker.SendEvent("coverage_benefit",attributes);

            });
        }
    }
}
