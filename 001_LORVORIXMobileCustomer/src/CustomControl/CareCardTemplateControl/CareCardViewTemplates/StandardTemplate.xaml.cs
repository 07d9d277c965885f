/*
 * Card view that flips on tap: showing the details section pairs it with the front image, and
 * hiding it returns to the back image.
 */
using System;
using LORVORIX.MobileCustomer.Views.CareCard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CareCardViewTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StandardTemplate : ContentView
    {
        public StandardTemplate()
        {
            InitializeComponent();
        }

        private void Img_Tapped(object sender, EventArgs e)
        {
            // The direct parent's binding context must be a CareCardViewPageVM, or this cast
            // throws.
            var mycontext = (CareCardViewPageVM)this.Parent.BindingContext;
            // The details section's visibility serves as the flip state, so no separate field
            // tracks which side is showing.
            if (!detailSec.IsVisible)
            {
                cardImg.Source = mycontext.FrontCardImg;
                detailSec.IsVisible = true;
            }
            else
            {
                cardImg.Source = mycontext.BackCardImg;
                detailSec.IsVisible = false;
            }
        }
    }
}
