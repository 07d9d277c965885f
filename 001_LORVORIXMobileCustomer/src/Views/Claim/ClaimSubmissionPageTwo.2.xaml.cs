/*
 * Binds five upload lists on the claim page to collection fields of this class: each list's Loaded
 * handler sets its RepeaterView's ItemsSource to the matching collection, so ID card, medical,
 * receipt, claim form and other-document lists show what those collections hold.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.CNServices;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.PopupScreen;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.GarageServices;
using System.Runtime.ExceptionServices;
using LORVORIX.MobileCustomer.CustomControl;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimSubmissionPageTwo : ContentPage
    {
        #region ULPOAD PICTURE
        /// <summary>
        /// The control must be a RepeaterView, because the as cast gives null otherwise and setting
        /// ItemsSource would then throw; a repeated Loaded just reassigns the same collection.
        /// </summary>
        private void lvIDCardPictureList_Loaded(object sender, EventArgs e)
        {
            (lvIDCardPictureList as RepeaterView).ItemsSource = IDCardImages;
        }

        private void lvMedicalList_Loaded(object sender, EventArgs e)
        {
            (lvMedicalList as RepeaterView).ItemsSource = medicalCertificates;
        }

        private void lvRecieptList_Loaded(object sender, EventArgs e)
        {
            (lvRecieptList as RepeaterView).ItemsSource = recieptCertificates;
        }

        private void lvClaimFormList_Loaded(object sender, EventArgs e)
        {
            (lvClaimFormList as RepeaterView).ItemsSource = claimForms;
        }

        /// <summary>
        /// The last list follows the same pattern and is bound to the other-documents collection.
        /// </summary>
        private void lvOtherDocList_Loaded(object sender, EventArgs e)
        {
            (lvOtherDocList as RepeaterView).ItemsSource = otherDocuments;
        }
        #endregion
    }
}
