/*
 * Card template whose image tap toggles a detail section and swaps the card picture between the
 * front and back images held by the parent's binding context.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CareCardViewTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauTpaTemplate : ContentView
    {
        public BauTpaTemplate()
        {
            InitializeComponent();
        }
        private void Img_Tapped(object sender, EventArgs e)
        {
            // The parent's binding context must be a CareCardViewPageVM, or this cast throws
            // InvalidCastException before anything toggles.
            var cardTemp = (Views.CareCard.CareCardViewPageVM)this.Parent.BindingContext;
            if (!detailSec.IsVisible)
            {
                detailSec.IsVisible = true;
                cardImg.Source = cardTemp.FrontCardImg;
            }
            else
            {
                detailSec.IsVisible = false;
                cardImg.Source = cardTemp.BackCardImg;
            }
        }
    }
}
