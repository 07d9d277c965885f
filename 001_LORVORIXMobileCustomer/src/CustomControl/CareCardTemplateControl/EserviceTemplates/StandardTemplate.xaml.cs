/*
 * A card view for e-service guide book items: tapping an item's frame logs an analytics event
 * through the parent page's view model, then opens the item's file, or shows an alert when the
 * item has none.
 */
using System;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.CareCard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.EserviceTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StandardTemplate : ContentView
    {
        public StandardTemplate()
        {
            InitializeComponent();
        }


        async void EserviceItem_Tepped(object sender, EventArgs e)
        {

            var eServiceItemView = (sender as Frame).BindingContext as GuideBookModel;
            // The direct parent's BindingContext must be a CareCardMainPageVM; this cast runs
            // before the null check below, so any other type throws.
            var vm = (CareCardMainPageVM)Parent.BindingContext;
            if (eServiceItemView != null)
            {
                var _event = new System.Collections.Generic.Dictionary<string, string>
                {
                    {"guide_book_id", eServiceItemView.Id},
                    {"guide_book_name_th", eServiceItemView.TitleTH},
                    {"guide_book_name_en", eServiceItemView.TitleEN}

                };

                // Logged for every tapped item, whether or not it has a file.
                vm.eventTracker.SendEvent("eservice_list", _event);
                if (eServiceItemView.HasFile)
                {
                    try
                    {
                        // Any launch failure is swallowed, so the user sees no alert.
                        await LauncherExtension.Launcher(eServiceItemView.FileShow);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Reached only when HasFile is false.
                    Acr.UserDialogs.UserDialogs.Instance.Alert("Something went wrong please try again.", "Alert", "OK");
                }
            }
        }

    }
}
