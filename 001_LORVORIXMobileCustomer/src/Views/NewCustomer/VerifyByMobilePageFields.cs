/*
 * Declares the page's control fields: a header label, a label named TxtOtp, ten GridNum and
 * CircleNum pairs numbered 0 to 9, a cross image, a continue label and frame, and a grid.
 */
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.NewCustomer
{
    public partial class VerifyByMobilePage
    {
        private CustomLabel LblHeader;
        private CustomLabel TxtOtp;
        /// <summary>
        /// Each GridNum field pairs with the CircleNum image of the same digit, declared right
        /// after it.
        /// </summary>
        private Grid GridNum0;
        private Image CircleNum0;
        private Grid GridNum1;
        private Image CircleNum1;
        private Grid GridNum2;
        private Image CircleNum2;
        private Grid GridNum3;
        private Image CircleNum3;
        private Grid GridNum4;
        private Image CircleNum4;
        private Grid GridNum5;
        private Image CircleNum5;
        private Grid GridNum6;
        private Image CircleNum6;
        private Grid GridNum7;
        private Image CircleNum7;
        private Grid GridNum8;
        private Image CircleNum8;
        private Grid GridNum9;
        private Image CircleNum9;
        private Image CrossImg;
        private CustomLabel lblContinue;
        private Frame ContinueBtn;
        private Grid SecondGrd;
    }
}
