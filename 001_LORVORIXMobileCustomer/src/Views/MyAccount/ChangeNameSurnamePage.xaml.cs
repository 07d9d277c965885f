/*
 * Code-behind for a page where the user edits Thai and English first and last names, attaches two
 * groups of images, and then asks for an OTP before the change is recorded. The entries bind to a
 * ChangeNameSurnameVM. Each text-change handler updates a status icon, copies the value into the
 * shared Constants.NewUserRegitration record and calls RecordBtnEnable, which decides whether the
 * record button is usable. The two attachment lists live in static Constants collections: the
 * constructor empties them, OnAppearing binds whatever they hold, and the delete handlers remove
 * items. Settings.GeneralUserPolicy decides whether attachments are required.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Popup;
using LORVORIX.MobileCustomer.ViewModels;
using LORVORIX.MobileCustomer.Views.OTPNumber;
using FFImageLoading.Forms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeNameSurnamePage : ContentPage
    {
        /// <summary>
        /// Passed to KeyOTPNumberPage in Record_Tapped, so that page receives this page's tag as
        /// its constructor argument.
        /// </summary>
        public string IsPageType = "ChangeNameSurnamePage";
        /// <summary>
        /// The pattern has a character class of Thai letters and some punctuation, and it is
        /// anchored only at the end with $. The check therefore passes whenever the text ends in
        /// one or more of these characters.
        /// </summary>
        private const string _thaiText = "[ก-๙,.\\s-']+$";
        protected ChangeNameSurnameVM changeNameSurnameVM;
        public AttachmentPageVM _attachmentPageVM;
        private const string _name = "^[a-zA-Z][a-zA-Z\\s]+$";

        public ChangeNameSurnamePage()
        {
            InitializeComponent();
            // The view model gets this page's Navigation so it can push pages itself, and it is
            // also the binding source for every entry below.
            changeNameSurnameVM = new ChangeNameSurnameVM(this.Navigation);
            this.BindingContext = changeNameSurnameVM;
            // Both static lists are replaced with new empty collections, so each new instance of
            // this page starts with no attachments, whatever an earlier visit left behind.
            Constants.attachmentImageLists = new ObservableCollection<AttachmentImageList>();
            Constants.newAttachmentImageLists = new ObservableCollection<NewAttachmentImageList>();
            // Only the exact string "HavePolicy" counts. Any other value, including null, takes
            // the else branch, and RecordBtnEnable uses the same test to choose its rules.
            if (Settings.GeneralUserPolicy == "HavePolicy")
            {
                changeNameSurnameVM.IsCustomerforVisible = true;
            }
            else
            {
                changeNameSurnameVM.IsCustomerforVisible = false;
            }
            if (Constants.UserPolicyStatus == false)
            {
                StcRemark.IsVisible = false;
            }
            else
            {
                StcRemark.IsVisible = true;
            }
            // Keeps iOS content out of the notch and home-indicator areas.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<iOS>(), true);
        }

        #region Overridden Method

        //OnAppearing
        protected async override void OnAppearing()
        {
            // Names already in the shared registration record are copied back into the view model.
            // This refills the entries when the page reappears, for example on return from an
            // attachment page pushed by the tap handlers. Empty or null fields are skipped, so
            // values the view model already holds are kept.
            base.OnAppearing();
            if (!string.IsNullOrEmpty(Constants.NewUserRegitration.firstNameTH))
            {
                changeNameSurnameVM.FirstName = Constants.NewUserRegitration.firstNameTH;
            }
            if (!string.IsNullOrEmpty(Constants.NewUserRegitration.lastNameTH))
            {
                changeNameSurnameVM.LastName = Constants.NewUserRegitration.lastNameTH;
            }
            if (!string.IsNullOrEmpty(Constants.NewUserRegitration.firstNameEN))
            {
                changeNameSurnameVM.NameEnglish = Constants.NewUserRegitration.firstNameEN;
            }
            if (!string.IsNullOrEmpty(Constants.NewUserRegitration.lastNameEN))
            {
                changeNameSurnameVM.SureNameEnglish = Constants.NewUserRegitration.lastNameEN;
            }
            if (LORVORIX.MobileCustomer.Helpers.Constants.attachmentImageLists != null)
            {
                // The icon is set to the same file in both branches. The only difference is that a
                // non-empty list is bound to the view model and the list view.
                if (LORVORIX.MobileCustomer.Helpers.Constants.attachmentImageLists.Count == 0)
                {
                    changeNameSurnameVM.camerablueCertificate = "camerablue.png";
                }
                else
                {
                    changeNameSurnameVM.camerablueCertificate = "camerablue.png";
                    changeNameSurnameVM.AttachmentPictureList = LORVORIX.MobileCustomer.Helpers.Constants.attachmentImageLists;
                    // ItemsSource is cleared before it is set again. Assigning the same collection
                    // reference would not count as a property change, so the list view would not
                    // reload its rows.
                    lvAttachmentPictureList.ItemsSource = null;
                    lvAttachmentPictureList.ItemsSource = LORVORIX.MobileCustomer.Helpers.Constants.attachmentImageLists;
                    await this.RecordBtnEnable();
                }
            }
            if (LORVORIX.MobileCustomer.Helpers.Constants.newAttachmentImageLists != null)
            {
                // This block is queued on the main thread and so runs after OnAppearing has
                // returned. That is why it calls RecordBtnEnable itself once the new ID list is
                // bound.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    if (LORVORIX.MobileCustomer.Helpers.Constants.newAttachmentImageLists.Count == 0)
                    {
                        changeNameSurnameVM.camerablueIdcard = "camerablue.png";
                    }
                    else
                    {
                        changeNameSurnameVM.camerablueIdcard = "camerablue.png";
                        changeNameSurnameVM.NewIdAttachmentList = LORVORIX.MobileCustomer.Helpers.Constants.newAttachmentImageLists;
                        LvNewIdAttachmentList.ItemsSource = null;
                        LvNewIdAttachmentList.ItemsSource = LORVORIX.MobileCustomer.Helpers.Constants.newAttachmentImageLists;
                        await this.RecordBtnEnable();
                    }
                });
            }
            // Runs even when neither list has items, so the button state always matches the names
            // loaded above.
            await this.RecordBtnEnable();
        }


        //Attachment_Tapped
        private async void Attachment_Tapped(object sender, EventArgs e)
        {
            Constants.IsNewAttatchment = false;
            // The shared view model is handed to AttachmentPage. The IsNewAttatchment flag set
            // just before tells that page which of the two attachment groups the tap was for.
            await Navigation.PushAsync(new AttachmentPage(changeNameSurnameVM));
            // Hides the placeholder spacer for this group. Delete_Tapped shows it again once the
            // group is empty.
            SpaceBox.IsVisible = false;
        }

        //NewIdAttachment_Tapped
        private async void NewIdAttachment_Tapped(object sender, EventArgs e)
        {
            Constants.IsNewAttatchment = true;
            await Navigation.PushAsync(new AttachmentPage(changeNameSurnameVM));
            SpaceBoxNewID.IsVisible = false;
        }

        /// <summary>
        /// The Thai check reads the view model's FirstName, not e.NewTextValue, so it depends on
        /// the binding having already updated the view model.
        /// </summary>
        private async void TxtFirstName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtFirstName.Text.Length > 0)
            {
                if (Regex.IsMatch(changeNameSurnameVM.FirstName, _thaiText,
                RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
                {
                    // An empty string cannot reach here, because the length check above keeps
                    // empty text out. In practice this branch always shows the green icon.
                    if (changeNameSurnameVM.FirstName == string.Empty)
                    {
                        imgEditFName.Source = "pencileblue.png";
                        await this.RecordBtnEnable();
                    }
                    else
                    {
                        imgEditFName.Source = "greenright.png";
                        await this.RecordBtnEnable();
                    }
                    LORVORIX.MobileCustomer.Helpers.Constants.NewUserRegitration.firstNameTH = changeNameSurnameVM.FirstName;
                }
                else
                {
                    try
                    {
                        // On a mismatch, the last character is cut off and the user is warned. For
                        // example, "สมa" becomes "สม". The try block discards any exception, such
                        // as the one Remove throws for empty text.
                        changeNameSurnameVM.FirstName = e.NewTextValue.Remove(e.NewTextValue.Length - 1);
                        await DisplayAlert("Alert", "Please enter text in thai.", "OK");
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                imgEditFName.Source = "pencileblue.png";
                await this.RecordBtnEnable();
            }
        }

        /// <summary>
        /// Works like TxtFirstName_TextChanged, but for the Thai last name, its icon and
        /// lastNameTH.
        /// </summary>
        private async void TxtLastName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtLastName.Text.Length > 0)
            {
                if (Regex.IsMatch(changeNameSurnameVM.LastName, _thaiText,
                   RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
                {
                    if (changeNameSurnameVM.LastName == string.Empty)
                    {
                        imgEditLName.Source = "pencileblue.png";
                        await this.RecordBtnEnable();
                    }
                    else
                    {
                        imgEditLName.Source = "greenright.png";
                        await this.RecordBtnEnable();
                    }
                    LORVORIX.MobileCustomer.Helpers.Constants.NewUserRegitration.lastNameTH = changeNameSurnameVM.LastName;
                }
                else
                {
                    try
                    {
                        changeNameSurnameVM.LastName = e.NewTextValue.Remove(e.NewTextValue.Length - 1);
                        await DisplayAlert("Alert", "Please enter text in thai.", "OK");
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else
            {
                imgEditLName.Source = "pencileblue.png";
                await this.RecordBtnEnable();
            }
        }

        #endregion

        #region Common Method

        #region RecordBtnEnable
        /// <summary>
        /// Only recolours and enables or disables the button. Record_Tapped later reads the colour
        /// set here to decide whether to proceed. Any exception, for example a null attachment
        /// list, is discarded and the button keeps its previous look.
        /// </summary>
        private async Task RecordBtnEnable()
        {
            if (Settings.GeneralUserPolicy == "HavePolicy")
            {
                try
                {
                    // Under the policy, the three branches together require both attachment lists
                    // to be non-empty and at least one complete name pair: Thai first and last, or
                    // English first and last. The first branch is a special case of the other two.
                    // For example, English names alone with one image in each list enable the
                    // button, while a Thai first name alone does not.
                    if (!string.IsNullOrEmpty(changeNameSurnameVM.FirstName) && !string.IsNullOrEmpty(changeNameSurnameVM.LastName) && !string.IsNullOrEmpty(changeNameSurnameVM.SureNameEnglish) && !string.IsNullOrEmpty(changeNameSurnameVM.NameEnglish) && changeNameSurnameVM.AttachmentPictureList.Count != 0 && changeNameSurnameVM.NewIdAttachmentList.Count != 0)
                    {
                        lblBtnRecord.IsEnabled = true;
                        btnRecord.IsEnabled = true;
                        btnRecord.BackgroundColor = Color.FromHex("#150F96");
                        lblBtnRecord.TextColor = Color.FromHex("#FFFFFF");
                    }
                    else if (!string.IsNullOrEmpty(changeNameSurnameVM.FirstName) && !string.IsNullOrEmpty(changeNameSurnameVM.LastName) && changeNameSurnameVM.AttachmentPictureList.Count != 0 && changeNameSurnameVM.NewIdAttachmentList.Count != 0)
                    {
                        lblBtnRecord.IsEnabled = true;
                        btnRecord.IsEnabled = true;
                        btnRecord.BackgroundColor = Color.FromHex("#150F96");
                        lblBtnRecord.TextColor = Color.FromHex("#FFFFFF");
                    }
                    else if (!string.IsNullOrEmpty(changeNameSurnameVM.SureNameEnglish) && !string.IsNullOrEmpty(changeNameSurnameVM.NameEnglish) && changeNameSurnameVM.AttachmentPictureList.Count != 0 && changeNameSurnameVM.NewIdAttachmentList.Count != 0)
                    {
                        lblBtnRecord.IsEnabled = true;
                        btnRecord.IsEnabled = true;
                        btnRecord.BackgroundColor = Color.FromHex("#150F96");
                        lblBtnRecord.TextColor = Color.FromHex("#FFFFFF");
                    }
                    else
                    {
                        // The disabled branches do not reset lblBtnRecord.IsEnabled. Only the
                        // button and the two colours change.
                        btnRecord.IsEnabled = false;
                        btnRecord.BackgroundColor = Color.FromHex("#D7D7D7");
                        lblBtnRecord.TextColor = Color.FromHex("#AFAFAF");
                    }
                }
                catch (Exception)
                {
                }

            }
            else
            {
                try
                {
                    // Without the policy, attachments are ignored and one name with any
                    // non-whitespace text is enough. Whitespace-only text counts as empty here,
                    // but it counts as filled in the policy branch, which uses IsNullOrEmpty.
                    if (!string.IsNullOrWhiteSpace(changeNameSurnameVM.FirstName) || !string.IsNullOrWhiteSpace(changeNameSurnameVM.LastName) || !string.IsNullOrWhiteSpace(changeNameSurnameVM.NameEnglish) || !string.IsNullOrWhiteSpace(changeNameSurnameVM.SureNameEnglish))
                    {
                        lblBtnRecord.IsEnabled = true;
                        btnRecord.IsEnabled = true;
                        btnRecord.BackgroundColor = Color.FromHex("#150F96");
                        lblBtnRecord.TextColor = Color.FromHex("#FFFFFF");
                    }
                    else
                    {
                        btnRecord.IsEnabled = false;
                        btnRecord.BackgroundColor = Color.FromHex("#D7D7D7");
                        lblBtnRecord.TextColor = Color.FromHex("#AFAFAF");
                    }
                }
                catch (Exception)
                {
                }

            }

        }
        #endregion
        private async void Record_Tapped(object sender, EventArgs e)
        {
            // The button's background colour serves as the enabled flag. Only the colour
            // RecordBtnEnable assigns in its enabling branches lets the tap through.
            if (btnRecord.BackgroundColor == Xamarin.Forms.Color.FromHex("#150F96"))
            {
                // All four names are committed to the shared registration record before the OTP
                // request. The pushed KeyOTPNumberPage gets only IsPageType, not the names.
                LORVORIX.MobileCustomer.Helpers.Constants.NewUserRegitration.firstNameEN = changeNameSurnameVM.NameEnglish;
                LORVORIX.MobileCustomer.Helpers.Constants.NewUserRegitration.lastNameEN = changeNameSurnameVM.SureNameEnglish;
                LORVORIX.MobileCustomer.Helpers.Constants.NewUserRegitration.firstNameTH = changeNameSurnameVM.FirstName;
                LORVORIX.MobileCustomer.Helpers.Constants.NewUserRegitration.lastNameTH = changeNameSurnameVM.LastName;
                // The push waits for the OTP request to complete. Its result is not checked here,
                // so navigation happens whatever GetOtpCode did.
                await changeNameSurnameVM.GetOtpCode();
                await Navigation.PushAsync(new KeyOTPNumberPage(IsPageType));
            }
        }

        private async void Delete_Butten_Tapped(object sender, EventArgs e)
        {
            // The delete icon's BindingContext is the row item it sits on. A sender that is not an
            // Image, or a row of another type, gives null and nothing happens.
            var itemToRemove = (sender as Xamarin.Forms.Image).BindingContext as NewAttachmentImageList;
            if (itemToRemove != null)
            {
                var itemtoIndex = changeNameSurnameVM.NewIdAttachmentList.IndexOf(itemToRemove);
                changeNameSurnameVM.NewIdAttachmentList.RemoveAt(itemtoIndex);
                LvNewIdAttachmentList.ItemsSource = null;
                // Rebinding by clearing ItemsSource first, for the same reason as in OnAppearing.
                LvNewIdAttachmentList.ItemsSource = changeNameSurnameVM.NewIdAttachmentList;
                // When the last ID attachment is removed, the camera icon and the spacer hidden by
                // NewIdAttachment_Tapped are restored. RecordBtnEnable then re-evaluates, which
                // disables the button under the policy.
                if (changeNameSurnameVM.NewIdAttachmentList.Count == 0)
                {
                    changeNameSurnameVM.camerablueIdcard = "camerablue.png";
                    SpaceBoxNewID.IsVisible = true;
                }
                await RecordBtnEnable();
            }

        }

        /// <summary>
        /// Works like Delete_Butten_Tapped, but for the other attachment group, its list view and
        /// its spacer.
        /// </summary>
        private async void Delete_Tapped(object sender, EventArgs e)
        {
            var itemToRemove = (sender as Xamarin.Forms.Image).BindingContext as AttachmentImageList;
            if (itemToRemove != null)
            {
                var itemtoIndex = changeNameSurnameVM.AttachmentPictureList.IndexOf(itemToRemove);
                changeNameSurnameVM.AttachmentPictureList.RemoveAt(itemtoIndex);
                lvAttachmentPictureList.ItemsSource = null;
                lvAttachmentPictureList.ItemsSource = changeNameSurnameVM.AttachmentPictureList;
                if (changeNameSurnameVM.AttachmentPictureList.Count == 0)
                {
                    changeNameSurnameVM.camerablueCertificate = "camerablue.png";
                    SpaceBox.IsVisible = true;
                }
                await RecordBtnEnable();
            }

        }

        #region NameEnglish_TextChanged
        /// <summary>
        /// English names have no character check. Every change updates the icon, re-evaluates the
        /// button and is copied straight into firstNameEN. Only an exact empty string shows the
        /// pencil icon.
        /// </summary>
        private async void NameEnglish_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (changeNameSurnameVM.NameEnglish == string.Empty)
                {
                    imgNameEnglish.Source = "pencileblue.png";
                    await RecordBtnEnable();
                }
                else
                {
                    imgNameEnglish.Source = "greenright.png";
                    await RecordBtnEnable();
                }
                LORVORIX.MobileCustomer.Helpers.Constants.NewUserRegitration.firstNameEN = changeNameSurnameVM.NameEnglish;
            }
            catch
            {
            }
        }
        #endregion

        #region SureNameEnglish_TextChanged
        /// <summary>
        /// Works like NameEnglish_TextChanged, but for the English last name, the ImgSureName icon
        /// and lastNameEN.
        /// </summary>
        private async void SureNameEnglish_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (changeNameSurnameVM.SureNameEnglish == string.Empty)
                {
                    ImgSureName.Source = "pencileblue.png";
                    await RecordBtnEnable();
                }
                else
                {
                    ImgSureName.Source = "greenright.png";
                    await RecordBtnEnable();
                }
                LORVORIX.MobileCustomer.Helpers.Constants.NewUserRegitration.lastNameEN = changeNameSurnameVM.SureNameEnglish;
            }
            catch
            {
            }
        }
        #endregion
        /// <summary>
        /// These four tap handlers only move keyboard focus to their entry, so tapping a row's
        /// label or icon starts editing that field.
        /// </summary>
        private void FirstName_Tapped(object sender, EventArgs e)
        {
            txtFirstName.Focus();
        }

        private void LastName_Tapped(object sender, EventArgs e)
        {
            txtLastName.Focus();

        }

        private void EnglishLastName_Tapped(object sender, EventArgs e)
        {
            txtSureEnglish.Focus();

        }

        private void EnglishFirstName_Tapped(object sender, EventArgs e)
        {
            txtNameEnglish.Focus();
        }

        #endregion

    }
}
