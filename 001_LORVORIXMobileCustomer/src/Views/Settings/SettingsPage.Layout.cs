/*
 * Builds the settings screen entirely in code: a fixed-height header with a back tap target, a
 * scrolling body with a titled white band, and a bordered card of seven setting rows separated by
 * one-pixel rules. Tappable rows, the three switches, the version label and the loading overlay
 * bind by path to the page's BindingContext, so commands and values come from whatever object is
 * assigned there. The small static factory methods at the end create each cell, label, icon and
 * separator so every row shares the same padding, font and tap wiring. The constructor runs this
 * build once, so the whole tree exists before the page appears.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Setting
{
	public partial class SettingsPage : ContentPage
	{
		/// <summary>
		/// Font references in file#family form, shared by the header, the item labels and the
		/// version value.
		/// </summary>
		private const string MediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
		private const string RegularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";

		/// <summary>
		/// Shared palette: the accent fills the header bar and colours the large page title; the
		/// item text colour is used by every row label and the version value.
		/// </summary>
		private static readonly Color AccentColor = Color.FromHex ("#FF6600");
		private static readonly Color TitleColor = Color.FromHex ("#150F96");
		private static readonly Color ItemTextColor = Color.FromHex ("#4B4E53");
		private static readonly Color SeparatorColor = Color.FromHex ("#CDD0CF");

		/// <summary>
		/// Switches and the overlay grid are kept in fields, unlike the other views, so they can be
		/// reached outside the building method.
		/// </summary>
		private Switch switchFingerFace;
		private Switch switchOpenNotification;
		private Switch ImportantInformation;
		private Grid SecondGrd;

		public SettingsPage ()
		{
			// Replaces the XAML-generated initializer, so the whole visual tree is built here in
			// the constructor.
			InitializeComponent ();
		}

		private void InitializeComponent ()
		{
			// Hides the system navigation bar; the custom header row below provides the back
			// action instead.
			NavigationPage.SetHasNavigationBar (this, false);

			// Root grid with no row or column definitions, so the main layout and the loading
			// overlay share one cell and the overlay, added later, is drawn on top.
			var root = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.FromHex ("#F4F4F4")
			};

			var main = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0
			};
			// Row 0 is the 50-unit header; row 1 takes the rest of the height for the scrolling
			// body.
			main.RowDefinitions.Add (new RowDefinition { Height = new GridLength (50) });
			main.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });

			// Header bar
			var header = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = AccentColor,
				ColumnSpacing = 0
			};
			// A fixed 20-unit left gap, then two auto-sized columns for the back arrow and the
			// title.
			header.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (20) });
			header.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
			header.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });

			var backButton = new Grid {
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				WidthRequest = 32
			};
			// Tapping the arrow area runs the bound BackCommand; the title grid gets its own
			// recognizer for the same command, widening the touch target.
			backButton.GestureRecognizers.Add (CreateTap ("BackCommand"));
			backButton.Children.Add (new Image {
				Source = ImageSource.FromFile ("BackArrow.png"),
				HeightRequest = 16,
				WidthRequest = 24,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			});
			header.Children.Add (backButton, 1, 0);

			var headerTitle = new Grid {
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			headerTitle.GestureRecognizers.Add (CreateTap ("BackCommand"));
			var headerLabel = new CustomLabel {
				StyleId = "Bold",
				FontFamily = MediumFont,
				FontSize = 24,
				Text = Translate ("LabelSetting"),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Center,
				TextColor = TitleColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			// Only the header label sets this property; the page title and item labels leave it at
			// its default.
			headerLabel.SetValue (CustomLabel.FixCenterTextProperty, true);
			headerTitle.Children.Add (headerLabel);
			header.Children.Add (headerTitle, 2, 0);

			main.Children.Add (header, 0, 0);

			// Body
			var body = new StackLayout {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				IsClippedToBounds = true
			};

			var scroll = new ScrollView {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			var content = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			// Two 60-unit rows hold the page title and the white band behind it; the auto row
			// holds the settings card.
			content.RowDefinitions.Add (new RowDefinition { Height = new GridLength (60) });
			content.RowDefinitions.Add (new RowDefinition { Height = new GridLength (60) });
			content.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			content.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });

			var topBackground = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HeightRequest = 120,
				BackgroundColor = Color.White
			};
			// Spans rows 0 and 1 (top 0, bottom 2), so the white band covers 60 + 60 = 120,
			// matching its HeightRequest.
			content.Children.Add (topBackground, 0, 1, 0, 2);

			var pageTitle = new CustomLabel {
				StyleId = "Bold",
				FontFamily = MediumFont,
				FontSize = 32,
				Text = Translate ("LabelSetting"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				TextColor = AccentColor
			};
			content.Children.Add (pageTitle, 0, 0);

			// The negative top margin pulls the card 70 units up into the white band, so it
			// overlaps the band's lower part.
			var cardHost = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				Margin = new Thickness (30, -70, 30, 30)
			};

			var card = new Frame {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (0),
				VerticalOptions = LayoutOptions.FillAndExpand,
				HasShadow = false,
				CornerRadius = 0f,
				BackgroundColor = Color.White,
				BorderColor = Color.FromHex ("#E5E5E5")
			};

			var items = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0
			};
			// Row layout: row 0 (80 tall) is the language item; the loop then adds pairs, a 1-unit
			// separator and a 56-unit item, giving separators on rows 1, 3, 5, 7, 9, 11 and items
			// on rows 2 through 12. A final star row 13 takes any leftover height.
			items.RowDefinitions.Add (new RowDefinition { Height = new GridLength (80) });
			for (int i = 0; i < 6; i++) {
				items.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1) });
				items.RowDefinitions.Add (new RowDefinition { Height = new GridLength (56) });
			}
			items.RowDefinitions.Add (new RowDefinition ());
			// The 80* and 20* widths split the card 80/20 between the label column and the icon or
			// switch column.
			items.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (80, GridUnitType.Star) });
			items.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (20, GridUnitType.Star) });

			// Change language
			var languageCell = CreateCell (new Thickness (15, 0, 0, 0), "ChangeLanguageCommand");
			var languageStack = CreateItemStack (CreateItemLabel ("LabelChangeLanguage"));
			// The first row is 80 tall instead of 56; the label and icon are both nudged down 10
			// units by a render-only offset that doesn't change the layout.
			languageStack.TranslationY = 10;
			languageCell.Children.Add (languageStack);
			items.Children.Add (languageCell, 0, 0);

			// The icon cell gets its own recognizer bound to the same command, so tapping either
			// the text or the icon changes the language.
			var languageIconCell = CreateCell (new Thickness (0, 0, 15, 0), "ChangeLanguageCommand");
			var languageIcon = CreateItemIcon ("langchange.png");
			languageIcon.TranslationY = 10;
			languageIconCell.Children.Add (languageIcon);
			items.Children.Add (languageIconCell, 1, 0);

			// Column span 0 to 2 and row span 1 to 2 place the rule across both columns in row 1;
			// each later separator follows the same pattern on the next odd row.
			items.Children.Add (CreateSeparator (), 0, 2, 1, 2);

			// Change password
			var passwordCell = CreateCell (new Thickness (15, 10, 0, 10), "ChangePasswordCommand");
			// Passing a command path to CreateCell makes the whole cell a tap target; the
			// fingerprint, notification, information and version cells get none.
			passwordCell.Children.Add (CreateItemStack (CreateItemLabel ("LabelChangePassword")));
			items.Children.Add (passwordCell, 0, 2);

			var passwordIconCell = CreateCell (new Thickness (0, 10, 15, 10), "ChangePasswordCommand");
			passwordIconCell.Children.Add (CreateItemIcon ("otp.png"));
			items.Children.Add (passwordIconCell, 1, 2);

			items.Children.Add (CreateSeparator (), 0, 2, 3, 4);

			// Fingerprint / face scanning
			var fingerFaceCell = CreateCell (new Thickness (15, 0, 0, 0));
			fingerFaceCell.Children.Add (CreateItemStack (CreateItemLabel ("LblFingerFaceScanning")));
			items.Children.Add (fingerFaceCell, 0, 4);

			// The switch cell has no command, so only the Switch itself reacts to taps here.
			var fingerFaceSwitchCell = CreateCell (new Thickness (0, 10, 0, 10));
			switchFingerFace = new Switch {
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// Only the Toggled handler is attached; unlike the next two switches, IsToggled isn't
			// bound to a property here.
			switchFingerFace.Toggled += switchFingerFace_Toggled;
			fingerFaceSwitchCell.Children.Add (switchFingerFace);
			items.Children.Add (fingerFaceSwitchCell, 1, 4);

			items.Children.Add (CreateSeparator (), 0, 2, 5, 6);

			// Notifications
			var notificationCell = CreateCell (new Thickness (15, 10, 0, 10));
			notificationCell.Children.Add (CreateItemStack (CreateItemLabel ("LblOpenNotification")));
			items.Children.Add (notificationCell, 0, 6);

			var notificationSwitchCell = CreateCell (new Thickness (0));
			switchOpenNotification = new Switch {
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// Toggled fires whenever IsToggled changes, including when this binding pushes a value
			// from the context, not only on a user tap.
			switchOpenNotification.SetBinding (Switch.IsToggledProperty, "IsNotification");
			switchOpenNotification.Toggled += switchOpenNotification_Toggled;
			notificationSwitchCell.Children.Add (switchOpenNotification);
			items.Children.Add (notificationSwitchCell, 1, 6);

			items.Children.Add (CreateSeparator (), 0, 2, 7, 8);

			// Important information
			var informationCell = CreateCell (new Thickness (15, 10, 0, 10));
			// This label is switched to fill its cell and wrap words, so its text can run onto
			// more than one line within the 56-unit row instead of being cut off.
			var informationLabel = CreateItemLabel ("LabelShowImpInfo");
			informationLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
			informationLabel.VerticalOptions = LayoutOptions.FillAndExpand;
			informationLabel.LineBreakMode = LineBreakMode.WordWrap;
			var informationStack = CreateItemStack (informationLabel);
			informationStack.HorizontalOptions = LayoutOptions.FillAndExpand;
			informationCell.Children.Add (informationStack);
			items.Children.Add (informationCell, 0, 8);

			var informationSwitchCell = CreateCell (new Thickness (0, 10, 0, 10));
			ImportantInformation = new Switch {
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// Bound to IsShowInformation; the handler attached next also runs whenever the binding
			// changes the value.
			ImportantInformation.SetBinding (Switch.IsToggledProperty, "IsShowInformation");
			ImportantInformation.Toggled += ImportantInformation_Toggled;
			informationSwitchCell.Children.Add (ImportantInformation);
			items.Children.Add (informationSwitchCell, 1, 8);

			items.Children.Add (CreateSeparator (), 0, 2, 9, 10);

			// Version
			var versionCell = CreateCell (new Thickness (15, 10, 0, 10));
			versionCell.Children.Add (CreateItemStack (CreateItemLabel ("LabelVersion")));
			items.Children.Add (versionCell, 0, 10);

			// The version value has no tap command; its text comes only from the AppVersion
			// binding, not from a translation key.
			var versionValueCell = CreateCell (new Thickness (0, 10, 15, 0));
			var versionValue = new CustomLabel {
				StyleId = "Bold",
				FontFamily = RegularFont,
				FontSize = 24,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = ItemTextColor,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.Center
			};
			versionValue.SetBinding (Label.TextProperty, "AppVersion");
			versionValueCell.Children.Add (versionValue);
			items.Children.Add (versionValueCell, 1, 10);

			// The last separator sits on row 11; the delete row then uses row 12, leaving the star
			// row 13 empty.
			items.Children.Add (CreateSeparator (), 0, 2, 11, 12);

			// Delete account
			var deleteCell = CreateCell (new Thickness (15, 10, 0, 10), "DeleteUser");
			// Tapping this row binds to the DeleteUser path, which is not named like the other
			// Command paths.
			deleteCell.Children.Add (CreateItemStack (CreateItemLabel ("LabelDeleteUser")));
			items.Children.Add (deleteCell, 0, 12);

			var deleteIconCell = CreateCell (new Thickness (0, 10, 15, 10), "DeleteUser");
			deleteIconCell.Children.Add (CreateItemIcon ("delAcc.png"));
			items.Children.Add (deleteIconCell, 1, 12);

			// Nesting order from inside out: items grid, card frame, card host, content grid (row
			// 2), scroll view, body stack, main grid row 1, then root.
			card.Content = items;
			cardHost.Children.Add (card);
			content.Children.Add (cardHost, 0, 2);
			scroll.Content = content;
			body.Children.Add (scroll);
			main.Children.Add (body, 0, 1);
			root.Children.Add (main);

			// Loading overlay
			SecondGrd = new Grid {
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// The overlay's visibility follows Showloading, so it appears above the content only
			// while that value is true.
			SecondGrd.SetBinding (VisualElement.IsVisibleProperty, "Showloading");
			// The loading image is a 250 by 250 CachedImage whose source comes from the
			// ImgeShowloading binding.
			var loadingImage = new CachedImage {
				Aspect = Aspect.AspectFill,
				HeightRequest = 250,
				WidthRequest = 250,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			loadingImage.SetBinding (CachedImage.SourceProperty, "ImgeShowloading");
			SecondGrd.Children.Add (loadingImage);
			// Added after main, so while visible the overlay sits over the settings card in the
			// same root cell.
			root.Children.Add (SecondGrd);

			// Assigned last, after the tree is fully built.
			Content = root;
		}

		/// <summary>
		/// Resolves a translation key once by calling the markup extension directly; the result is
		/// stored as plain text, so labels keep that text until the page is rebuilt.
		/// </summary>
		private static string Translate (string key)
		{
			return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue (null);
		}

		/// <summary>
		/// Every call returns a new recognizer, since one recognizer instance is attached to a
		/// single view here; its Command binds by path to the tapped view's BindingContext.
		/// </summary>
		private static TapGestureRecognizer CreateTap (string commandPath)
		{
			var tap = new TapGestureRecognizer ();
			tap.SetBinding (TapGestureRecognizer.CommandProperty, commandPath);
			return tap;
		}

		/// <summary>
		/// Base container for every item cell: fills its grid slot, applies the given padding, and
		/// becomes tappable only when a command path is given; a null path leaves it with no
		/// recognizer.
		/// </summary>
		private static Grid CreateCell (Thickness padding, string commandPath = null)
		{
			var cell = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = padding
			};
			if (commandPath != null)
				cell.GestureRecognizers.Add (CreateTap (commandPath));
			return cell;
		}

		/// <summary>
		/// Wraps a single view in a horizontal stack aligned to the start, with 10 units of
		/// spacing.
		/// </summary>
		private static StackLayout CreateItemStack (View child)
		{
			var stack = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 10
			};
			stack.Children.Add (child);
			return stack;
		}

		/// <summary>
		/// Shared style for row captions: regular font at size 24 in the item text colour,
		/// left-aligned and vertically centred, with text taken from the translation key.
		/// </summary>
		private static CustomLabel CreateItemLabel (string textKey)
		{
			return new CustomLabel {
				StyleId = "Bold",
				FontFamily = RegularFont,
				FontSize = 24,
				Text = Translate (textKey),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = ItemTextColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
		}

		/// <summary>
		/// Loads a file image into a 25 by 25 box aligned to the cell's end, keeping its aspect
		/// ratio.
		/// </summary>
		private static Image CreateItemIcon (string source)
		{
			return new Image {
				Source = ImageSource.FromFile (source),
				Aspect = Aspect.AspectFit,
				HeightRequest = 25,
				WidthRequest = 25,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
		}

		/// <summary>
		/// One-unit rule inset 15 units on each side, placed in the 1-unit rows between items.
		/// </summary>
		private static BoxView CreateSeparator ()
		{
			return new BoxView {
				HeightRequest = 1,
				BackgroundColor = SeparatorColor,
				Margin = new Thickness (15, 0, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
		}
	}
}
