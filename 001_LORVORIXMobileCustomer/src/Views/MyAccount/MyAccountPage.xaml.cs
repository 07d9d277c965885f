/*
 * Shows the signed-in user's account details and links to the pages that edit them. The
 * constructor creates the view model, makes it the binding context, stores the page type both on
 * it and in the shared Constants, and sets a first display name from stored Settings. Each time
 * the page appears, it awaits GetUserInfo and then assigns phone, email and display name from
 * Settings, masking phone and email when that flag is on. The tab handlers show or hide the
 * Information element, and the edit handlers push the editing pages.
 */
using System;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.MyAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyAccountPage : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and used as the binding context, so every later
        /// assignment to its properties reaches the bound UI.
        /// </summary>
        protected MyAccountPageVM myAccountPageVM;
        public MyAccountPage(string Pagetype)
        {
            InitializeComponent();
            myAccountPageVM = new MyAccountPageVM(Navigation);
            BindingContext = myAccountPageVM;
            myAccountPageVM.PageType = Pagetype;
            Constants.IsPageType = Pagetype;
            // Any language other than the exact string "Thai" uses the English name pair. Empty
            // parts are not checked, so first "Anan" with an empty last name gives "Anan ".
            if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
            {
                myAccountPageVM.Surname = Helpers.Settings.GeneralFirstName + " " + Helpers.Settings.GeneralLastName;
            }
            else
            {
                myAccountPageVM.Surname = Helpers.Settings.GeneralEnglishName + " " + Helpers.Settings.GeneralSureNameEnglish;
            }
            // Tells iOS to lay the page out inside the safe area.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            Constants.NavigateToAnotherPage = "HomePage";
             // Settings are read only after this await, so the values assigned below replace any
             // that GetUserInfo set on the same properties.
             await myAccountPageVM.GetUserInfo();

            // The flag is stored as text and must equal "true" exactly for masking. An empty phone
            // or email leaves the property with its earlier value.
            if (Settings.GeneralImportentInfoEnabled == "true")
            {
                if (!string.IsNullOrEmpty(Settings.GeneralPhoneNumber))
                {
                    myAccountPageVM.TelephoneNumber = Utility.Utility.MaskOnPhoneNumber(Settings.GeneralPhoneNumber);
                }
                if (!string.IsNullOrEmpty(Settings.GeneralEmailAddress))
                {
                    myAccountPageVM.Email = Utility.Utility.MaskOnEmail(Settings.GeneralEmailAddress);
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(Settings.GeneralPhoneNumber))
                {
                    myAccountPageVM.TelephoneNumber = Settings.GeneralPhoneNumber;
                }
                if (!string.IsNullOrEmpty(Settings.GeneralEmailAddress))
                {
                    myAccountPageVM.Email = Settings.GeneralEmailAddress;
                }
            }
          
            // The selected language's pair is used if any part of it is present; otherwise the
            // other pair is used. For example, with Thai selected, both Thai parts empty and
            // English "John" plus an empty surname, the result is "John ". If all four parts are
            // empty, Surname keeps its earlier value.
            if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
            {
                if (!string.IsNullOrEmpty(Helpers.Settings.GeneralFirstName) && !string.IsNullOrEmpty(Helpers.Settings.GeneralLastName) &&
                !string.IsNullOrEmpty(Helpers.Settings.GeneralEnglishName) && !string.IsNullOrEmpty(Helpers.Settings.GeneralSureNameEnglish))
                {
                    myAccountPageVM.Surname = Helpers.Settings.GeneralFirstName + " " + Helpers.Settings.GeneralLastName;
                }
                else if (!string.IsNullOrEmpty(Helpers.Settings.GeneralFirstName) || !string.IsNullOrEmpty(Helpers.Settings.GeneralLastName))
                {
                    myAccountPageVM.Surname = Helpers.Settings.GeneralFirstName + " " + Helpers.Settings.GeneralLastName;
                }
                else if (!string.IsNullOrEmpty(Helpers.Settings.GeneralEnglishName) || !string.IsNullOrEmpty(Helpers.Settings.GeneralSureNameEnglish))
                {
                    myAccountPageVM.Surname = Helpers.Settings.GeneralEnglishName + " " + Helpers.Settings.GeneralSureNameEnglish;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(Helpers.Settings.GeneralEnglishName) && !string.IsNullOrEmpty(Helpers.Settings.GeneralSureNameEnglish) &&
               !string.IsNullOrEmpty(Helpers.Settings.GeneralFirstName) && !string.IsNullOrEmpty(Helpers.Settings.GeneralLastName))
                {
                    myAccountPageVM.Surname = Helpers.Settings.GeneralEnglishName + " " + Helpers.Settings.GeneralSureNameEnglish;
                }
                else if (!string.IsNullOrEmpty(Helpers.Settings.GeneralEnglishName) || !string.IsNullOrEmpty(Helpers.Settings.GeneralSureNameEnglish))
                {
                    myAccountPageVM.Surname = Helpers.Settings.GeneralEnglishName + " " + Helpers.Settings.GeneralSureNameEnglish;
                }
                else if (!string.IsNullOrEmpty(Helpers.Settings.GeneralFirstName) || !string.IsNullOrEmpty(Helpers.Settings.GeneralLastName))
                {
                    myAccountPageVM.Surname = Helpers.Settings.GeneralFirstName + " " + Helpers.Settings.GeneralLastName;
                }
            }      
        }

        void TabAddress_Tapped(System.Object sender, System.EventArgs e)
        {
            // Hides the personal information section when the address tab is chosen.
            Information.IsVisible = false;
        }

       void TabPersonalInformation_Tapped(System.Object sender, System.EventArgs e)
        {
            Information.IsVisible = true;
        }

       async void EditSurname_Tapped(System.Object sender, System.EventArgs e)
        {
            // Copies the stored Thai and English names into the shared NewUserRegitration object
            // before ChangeNameSurnamePage is pushed.
            Helpers.Constants.NewUserRegitration.firstNameEN = Settings.GeneralEnglishName;
            Helpers.Constants.NewUserRegitration.lastNameEN = Settings.GeneralSureNameEnglish;
            Helpers.Constants.NewUserRegitration.firstNameTH = Settings.GeneralFirstName;
            Helpers.Constants.NewUserRegitration.lastNameTH = Settings.GeneralLastName;
            await Navigation.PushAsync(new ChangeNameSurnamePage());
        }

        async void EditDeliveryAddress_Tapped(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new ChangeAddressPage());
        }
    }
}
