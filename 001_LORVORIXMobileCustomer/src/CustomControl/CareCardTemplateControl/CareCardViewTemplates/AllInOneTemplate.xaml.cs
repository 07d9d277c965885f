/*
 * Flips a care card between its two images on tap. It reads both image sources from the parent's
 * binding context and shows the detail section only beside the front image.
 */
using LORVORIX.MobileCustomer.Views.CareCard;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CareCardViewTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllInOneTemplate : ContentView
    {
        public AllInOneTemplate()
        {
            InitializeComponent();
        }
        private void Img_Tapped(object sender, EventArgs e)
        {
            // The parent's binding context must be a CareCardViewPageVM, or this cast fails.
            var context = ((CareCardViewPageVM)Parent.BindingContext);

            // The detail section's visibility is the only flip state: hidden means the back is
            // showing.
            if (!detailSec.IsVisible)
            {
                cardImg.Source = context.FrontCardImg;
                detailSec.IsVisible = true;
            }
            else
            {
                cardImg.Source = context.BackCardImg;
                detailSec.IsVisible = false;
            }
        }
    }
}
