/*
 * Expands or collapses a benefit row in a coverage list and logs the tap. A tap on a row's header
 * flips the bound Benefit between opened and closed, then UpdateCollapse, on the main thread,
 * moves that Benefit back into its own slot in the parent view model's list and sends a
 * "coverage_benefit" event with its id and type names.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Views.CareCard;
using LORVORIX.MobileCustomer.Models;
using System.Collections.ObjectModel;
using System.Collections.Generic;
namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    public partial class GroupTemplate : ContentView
    {
        public GroupTemplate()
        {
            InitializeComponent();

        }
        /// <summary>
        /// The sender must be a Grid bound to a Benefit; the current IsDownImgVisible value picks
        /// the direction.
        /// </summary>
        void BenefitHead_Tapped(object sender, EventArgs e)
        {
            var benefitinfo = (sender as Grid).BindingContext as Models.Benefit;

            if (benefitinfo.IsDownImgVisible)
            {
                benefitinfo.IsDownImgVisible = false;
                benefitinfo.IsUpImageVisible = true;
                benefitinfo.IsItemOpened = true;
            }
            else
            {
                benefitinfo.IsDownImgVisible = true;
                benefitinfo.IsUpImageVisible = false;
                benefitinfo.IsItemOpened = false;

            }
            UpdateCollapse(benefitinfo);

        }
        void UpdateCollapse(Benefit bind) {
            Device.BeginInvokeOnMainThread(()=> {
                // Parent's BindingContext must be a CareCardMainPageVM, or this cast throws.
                var bindingContext = (CareCardMainPageVM)Parent.BindingContext;
                ObservableCollection<Benefit> benefitinfos = bindingContext.BenifitsList;
                int index = benefitinfos.IndexOf(bind);
                // Removing and reinserting at the same index raises change notifications, so the
                // list redraws this row in place.
                benefitinfos.Remove(bind);
                benefitinfos.Insert(index, bind);
                Dictionary<string, string> benefit = new Dictionary<string, string>(){
                    {"coverage_id" , bind.benefitId},
                    {"coverage_type_th" , bind.benefitTypeTh},
                    {"coverage_type_en" , bind.benefitTypeEn},
                };
                bindingContext.eventTracker.SendEvent("coverage_benefit", benefit);
     
            });


        }
    }
}
