/*
 * A card view that flips its image on tap, showing the front image with the detail section or the
 * back image without it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CareCardViewTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauSolrarioDetailTemplate : ContentView
    {
        public BauSolrarioDetailTemplate()
        {
            InitializeComponent();
        }

        private void Img_Tapped(object sender, EventArgs e)
        {
            // The direct parent's BindingContext must be a CareCardViewPageVM, since both images
            // are read from it.
            var popViewModel = (Views.CareCard.CareCardViewPageVM)(this.Parent.BindingContext);
            // The detail section's visibility serves as the only flip state, so the image and the
            // details always switch together.
            if (detailSec.IsVisible == false)
            {
                cardImg.Source = popViewModel.FrontCardImg;
                detailSec.IsVisible = true; 
            }
            else
            {
                cardImg.Source = popViewModel.BackCardImg;
                detailSec.IsVisible = false;
            }
        }
    }
}
