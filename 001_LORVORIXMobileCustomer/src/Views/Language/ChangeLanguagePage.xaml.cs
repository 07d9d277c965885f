/*
 * Shows a two-row language picker for Thai and English and applies the chosen culture to the app.
 * The constructor builds the rows and falls back to "English" when no language is stored. It then
 * highlights the row whose LanguageTextInEnglish matches the stored setting and sets both the
 * Multilingual plugin culture and AppResource.Culture. Tapping a row only records selectedLanguage
 * and restyles the rows. The confirm handler saves the setting, switches the culture, and then
 * navigates back according to the Constants flags.
 */
namespace LORVORIX.MobileCustomer.Views.Language
{
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;
	using LORVORIX.MobileCustomer.Helpers;
	using LORVORIX.MobileCustomer.Models;
	using Plugin.Multilingual;
	using Xamarin.Essentials;
	using Xamarin.Forms;
	using Xamarin.Forms.PlatformConfiguration;
	using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
	using Application = Xamarin.Forms.Application;
	using ListView = Xamarin.Forms.ListView;
	using NavigationPage = Xamarin.Forms.NavigationPage;
	using Xamarin.Forms.Xaml;
	[XamlCompilation(XamlCompilationOptions.Compile)]
	
	public partial class ChangeLanguagePage : ContentPage
	{
		protected ChangeLanguagePageVM changeLanguagePageVM;

	/// <summary>
	/// Stays empty until a row is tapped, and the confirm handler treats empty as "keep the current
	/// language".
	/// </summary>
	public string selectedLanguage = string.Empty;
	private ObservableCollection<LanguageModel> LanguageList = new ObservableCollection<LanguageModel>();

	public ChangeLanguagePage()
	{
		InitializeComponent();
		changeLanguagePageVM = new ChangeLanguagePageVM(Navigation);
		this.BindingContext = changeLanguagePageVM;
		this.On<iOS>().SetUseSafeArea(true);

		// Both branches build the same two entries with Thai first, so the row order does not
		// depend on the stored setting.
		if (Settings.GeneralSelectedLanguage == "English")
		{
			LanguageList = new ObservableCollection<LanguageModel>
			{
				new LanguageModel
				{
					FlagIcon = "english.png",
					LanguageTextInThai = "ไทย",
					LanguagesLabel="ไทย",
					LanguageTextInEnglish="Thai",
					BackgroundColor="#FFFFFF"
				},
				new LanguageModel
				{
					FlagIcon = "thai.png",
					LanguageTextInThai = "English",
					LanguagesLabel="English",
					LanguageTextInEnglish="English",
					BackgroundColor="#FFFFFF"
				}
			};
		}

		else
		{
			LanguageList = new ObservableCollection<LanguageModel>
			{
				new LanguageModel
				{
					FlagIcon = "english.png",
					LanguageTextInThai = "ไทย",
					LanguagesLabel="ไทย",
					LanguageTextInEnglish="Thai",
					BackgroundColor="#FFFFFF"
				},
				new LanguageModel
				{
					FlagIcon = "thai.png",
					LanguageTextInThai = "English",
					LanguagesLabel="English",
					LanguageTextInEnglish="English",
					BackgroundColor="#FFFFFF"
				}
			};
		}

		languageList.ItemsSource = LanguageList;

		// When nothing is stored, "English" is saved first, so the row matching and culture lookup
		// below have a value to compare.
		if (string.IsNullOrEmpty(Settings.GeneralSelectedLanguage))
		{
			Settings.GeneralSelectedLanguage = "English";
			foreach (var l in LanguageList)
			{
				// Rows are matched by exact LanguageTextInEnglish, so only the stored values
				// "Thai" or "English" highlight a row. For example, with "Thai" stored, the Thai
				// row gets the check icon, a #150F96 background, white text and englishwhite.png.
				// The English row then gets a white background, #150F96 text and thaiwhite.png.
				if (Settings.GeneralSelectedLanguage == l.LanguageTextInEnglish)
				{
					l.CheckIcon = "iconsCheck.png";
					l.BackgroundColor = "#150F96";
					l.TextColor = "#FFFFFF";

					if (l.LanguageTextInEnglish == "English")
					{
						l.FlagIcon = "thai.png";
					}
					else if (l.LanguageTextInEnglish == "Thai")
					{
						l.FlagIcon = "englishwhite.png";
					}
				}
				else
				{
					l.CheckIcon = "";
					l.BackgroundColor = "#FFFFFF";
					l.TextColor = "#150F96";
					if (l.LanguageTextInEnglish == "Thai")
					{
						l.FlagIcon = "english.png";
					}
					else if (l.LanguageTextInEnglish == "English")
					{
						l.FlagIcon = "thaiwhite.png";
					}
				}
			}
			// Setting ItemsSource to null and back makes the ListView rebind and redraw every row
			// with the restyled values.
			languageList.ItemsSource = null;
			languageList.ItemsSource = LanguageList;
			// First throws InvalidOperationException if no neutral culture's EnglishName contains
			// the stored text. The match is a substring test, so "Thai" matches the neutral
			// culture whose EnglishName is "Thai".
			CrossMultilingual.Current.CurrentCultureInfo = CrossMultilingual.Current.NeutralCultureInfoList.ToList().First(element => element.EnglishName.Contains(Settings.GeneralSelectedLanguage));
			// AppResource is given the same culture so that resource lookups follow the switch.
			AppResource.Culture = CrossMultilingual.Current.CurrentCultureInfo;
		}
		else
		{
			foreach (var l in LanguageList)
			{
				if (Settings.GeneralSelectedLanguage == l.LanguageTextInEnglish)
				{
					l.CheckIcon = "iconsCheck.png";
					l.BackgroundColor = "#150F96";
					l.TextColor = "#FFFFFF";

					if (l.LanguageTextInEnglish == "English")
					{
						l.FlagIcon = "thai.png";
					}
					else if (l.LanguageTextInEnglish == "Thai")
					{
						l.FlagIcon = "englishwhite.png";
					}
				}
				else
				{
					l.CheckIcon = "";
					l.BackgroundColor = "#FFFFFF";
					l.TextColor = "#150F96";
					if (l.LanguageTextInEnglish == "Thai")
					{
						l.FlagIcon = "english.png";
					}
					else if (l.LanguageTextInEnglish == "English")
					{
						l.FlagIcon = "thaiwhite.png";
					}
				}
			}
			languageList.ItemsSource = null;
			languageList.ItemsSource = LanguageList;
			CrossMultilingual.Current.CurrentCultureInfo = CrossMultilingual.Current.NeutralCultureInfoList.ToList().First(element => element.EnglishName.Contains(Settings.GeneralSelectedLanguage));
			AppResource.Culture = CrossMultilingual.Current.CurrentCultureInfo;
		}	
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
	}

	// Languages
	void LanguageList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
	{
		// Clearing SelectedItem at the end raises this event again with null, and this guard
		// ignores that second call.
		if (e.SelectedItem != null)
		{

			var SelectedLanguage = e.SelectedItem as LanguageModel;
			// Only the field changes here, while saving and the culture switch wait for the
			// confirm button.
			selectedLanguage = SelectedLanguage.LanguageTextInEnglish;
			foreach (var l in LanguageList)
			{
				if (selectedLanguage == l.LanguageTextInEnglish)
				{
					l.CheckIcon = "iconsCheck.png";
					l.BackgroundColor = "#150F96";
					l.TextColor = "#FFFFFF";
					if (l.LanguageTextInEnglish == "English")
					{
						l.FlagIcon = "thai.png";
					}
					else if (l.LanguageTextInEnglish == "Thai")
					{
						l.FlagIcon = "englishwhite.png";
					}
				}
				else
				{
					l.CheckIcon = "";
					l.BackgroundColor = "#FFFFFF";
					l.TextColor = "#150F96";
					if (l.LanguageTextInEnglish == "Thai")
					{
						l.FlagIcon = "english.png";
					}
					else if (l.LanguageTextInEnglish == "English")
					{
						l.FlagIcon = "thaiwhite.png";
					}
				}
			}
			languageList.ItemsSource = null;
			languageList.ItemsSource = LanguageList;
			((ListView)sender).SelectedItem = null;
		}
	}

	private async void ConfirmButton_Tapped(object sender, EventArgs e)
	{
		// If no row was tapped, the language and culture stay unchanged, but the navigation below
		// still runs.
		if (selectedLanguage != string.Empty)
		{
			Settings.GeneralSelectedLanguage = selectedLanguage;
			CrossMultilingual.Current.CurrentCultureInfo = CrossMultilingual.Current.NeutralCultureInfoList.ToList().First(element => element.EnglishName.Contains(Settings.GeneralSelectedLanguage));
			AppResource.Culture = CrossMultilingual.Current.CurrentCultureInfo;
		}
		if (Constants.IsSettingPage)
		{
			// Each flag is reset as it is used, so it steers a single confirm.
			Constants.IsSettingPage = false;
			// Replaces the page below this one with a fresh SettingsPage, built under the new
			// culture, then pops back to it. This needs at least two pages on the navigation
			// stack.
			Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
			Navigation.InsertPageBefore(new Views.Setting.SettingsPage(null), this);
			await Navigation.PopAsync();
		}
		else if (Constants.IsLandingPage)
		{
			Constants.IsLandingPage = false;
			// In the landing flow, the whole navigation stack is replaced by a new landing page.
			Application.Current.MainPage = new NavigationPage(new Landing.LandingPage());
		}
	}
}
}
