/*
 * Code-behind for a card view where tapping the image shows or hides a detail section and switches
 * the picture between front and back images from the parent's view model.
 */
using System;
using LORVORIX.MobileCustomer.Views.CareCard;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CareCardViewTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauDefaultTemplate : ContentView
    {
        public BauDefaultTemplate()
        {
            InitializeComponent();
        }

        void Img_Tapped(object sender, EventArgs e)
        {
            // The parent's binding context must be a CareCardViewPageVM, or this cast throws.
            var _viewModel = (CareCardViewPageVM)Parent.BindingContext;

            // Showing details goes with the front image, and hiding them goes with the back image.
            if (!detailSec.IsVisible)
            {
                detailSec.IsVisible = true;
                cardImg.Source = _viewModel.FrontCardImg;
            }
            else
            {
                detailSec.IsVisible = false;
                cardImg.Source = _viewModel.BackCardImg;
            }
        }
    }
}
