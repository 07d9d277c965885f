/*
 * Card view that flips between a front image with its detail section and a back image on each tap,
 * taking both images from the parent's page view model.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CareCardViewTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauSolrarioTemplate : ContentView
    {
        public BauSolrarioTemplate()
        {
            InitializeComponent();
        }
        
        private void Img_Tapped(object sender, EventArgs e)
        {
            // The cast throws if the parent's binding context is another type.
            Views.CareCard.CareCardViewPageVM pageVM = (Views.CareCard.CareCardViewPageVM)this.Parent.BindingContext;

            // The detail section's visibility is the only flip state.
            if (!detailSec.IsVisible)
            {
                detailSec.IsVisible = true;
                cardImg.Source = pageVM.FrontCardImg;
            }
            else
            {
                detailSec.IsVisible = false;
                cardImg.Source = pageVM.BackCardImg;
            }
            

        }
    }
}
