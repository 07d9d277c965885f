/*
 * Builds the page, gives a new view model the page's Navigation and makes it the binding context,
 * and lets a tap unlock the email field while hiding the tapped edit control.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    /// <summary>
    /// CertificateOfPaymentPage Class
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CertificateOfPaymentPage : ContentPage
    {
        /// <summary>
        /// certificateOfPaymentPageVM instance of CertificateOfPaymentPageVM class.
        /// </summary>
        protected CertificateOfPaymentPageVM certificateOfPaymentPageVM;

        /// <summary>
        /// Constructor
        /// </summary>
        public CertificateOfPaymentPage()
        {
            InitializeComponent();
            certificateOfPaymentPageVM = new CertificateOfPaymentPageVM(Navigation);
            // Set only after the view model exists, so XAML bindings resolve against it.
            BindingContext = certificateOfPaymentPageVM;
        }

        /// <summary>
        /// EmailEdit_Tapped
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EmailEdit_Tapped(object sender, EventArgs e)
        {
            // The field is enabled before Focus is called, since a disabled entry does not take
            // focus.
            txtEmail.IsEnabled = true;
            txtEmail.Focus();
            // Nothing here shows the edit control again.
            GrdEmailEdit.IsVisible = false;
        }
    }
}
