/*
 * Care card view whose image tap flips between a front image with details shown and a back image
 * with details hidden.
 */
using System;
using LORVORIX.MobileCustomer.Views.CareCard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CareCardViewTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CyraNixTemplate : ContentView
    {
        public CyraNixTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Expects the parent's binding context to be a CareCardViewPageVM; otherwise the cast
        /// throws.
        /// </summary>
        private void Img_Tapped(object sender, EventArgs e)
        {
            // Change CardImg Content
            var vmCCVP = (CareCardViewPageVM)Parent.BindingContext;
            // The detail section's visibility is the only flip state kept.
            if (detailSec.IsVisible == false)
            {
                detailSec.IsVisible = true;
                cardImg.Source = vmCCVP.FrontCardImg;
            }
            else
            {
                detailSec.IsVisible = false;
                cardImg.Source = vmCCVP.BackCardImg;
            }
        }
    }
}
