/*
 * Builds the whole My Account page in code: a header bar with a back control and a localized
 * title, a scrolling body with a white banner and a card listing surname, telephone number,
 * e-mail, Line ID and Facebook ID, and a loading overlay drawn above them. Every shown value and
 * most tap actions are string-named bindings resolved against the page's BindingContext. They
 * therefore show nothing until a context with those property names is assigned, and a misspelled
 * name fails quietly rather than throwing. Three containers are registered in the page's name
 * scope and stored in fields so other members of the partial class can reach them. The finished
 * tree is assigned to Content as the last step.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LORVORIX.MobileCustomer.Views.MyAccount {
	public partial class MyAccountPage : ContentPage {
		/// <summary>
		/// Set only at the end of InitializeComponent and null until it has run, so any member that
		/// reads them must be called after it.
		/// </summary>
		private Grid Information, GrdPersonalInfo, SecondGrd;

		/// <summary>
		/// This is the only place that sets Content and the three fields, so it must run before the
		/// page is shown.
		/// </summary>
		void InitializeComponent ()
		{
			// Fonts use the "asset file#family name" form, and every label takes one of these two
			// strings, so changing the typeface means editing them here only.
			const string regularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";
			const string mediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
			// accentColor paints both the header background and the banner surname. valueColor is
			// shared by the title and every bound value, captionColor by the field captions, and
			// dividerColor by the rule lines.
			var accentColor = Color.FromRgb (255, 102, 0);
			var valueColor = Color.FromRgb (21, 15, 150);
			var captionColor = Color.FromRgb (75, 78, 83);
			var dividerColor = Color.FromRgb (205, 208, 207);

			// The page draws its own header, so the navigation bar is hidden; otherwise a hosting
			// NavigationPage would show its bar above the 50-unit header.
			NavigationPage.SetHasNavigationBar (this, false);

			// rootGrid has no row or column definitions, so mainGrid and the loading overlay both
			// sit in its single cell, and the overlay, added later, is drawn over the page.
			var rootGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.FromRgb (244, 244, 244)
			};

			var mainGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0
			};
			// Row 0 is the fixed 50-unit header and row 1 takes all remaining height for the
			// scrolling body. RowSpacing 0 keeps the body flush against the header.
			mainGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (50) });
			mainGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });

			// Header bar
			var headerGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = accentColor,
				ColumnSpacing = 0
			};
			Grid.SetRow (headerGrid, 0);
			// Column 0 is a 20-unit left inset, while the back arrow and the title are sized by
			// their content in columns 1 and 2.
			headerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (20) });
			headerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });
			headerGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Auto });

			var backGrid = new Grid {
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				WidthRequest = 32
			};
			Grid.SetColumn (backGrid, 1);
			var backTap = new TapGestureRecognizer ();
			// BackCommand is looked up on the BindingContext, and the title below binds the same
			// command, so tapping either the arrow or the title goes back.
			backTap.SetBinding (TapGestureRecognizer.CommandProperty, "BackCommand");
			backGrid.GestureRecognizers.Add (backTap);
			var backImage = new Image {
				Source = "BackArrow.png",
				HeightRequest = 16,
				WidthRequest = 24,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center
			};
			backGrid.Children.Add (backImage);
			headerGrid.Children.Add (backGrid);

			var titleGrid = new Grid {
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn (titleGrid, 2);
			var titleTap = new TapGestureRecognizer ();
			titleTap.SetBinding (TapGestureRecognizer.CommandProperty, "BackCommand");
			titleGrid.GestureRecognizers.Add (titleTap);
			var titleLabel = new CustomLabel {
				StyleId = "Bold",
				FontFamily = mediumFont,
				FontSize = 24,
				Text = (string)new TranslateExtension { Text = "LabelMyAccount" }.ProvideValue (null),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Center,
				TextColor = valueColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			titleLabel.SetValue (CustomLabel.FixCenterTextProperty, true);
			titleGrid.Children.Add (titleLabel);
			headerGrid.Children.Add (titleGrid);
			// Grid.SetRow and Grid.SetColumn set attached properties, so they take effect whether
			// they are called before or after the child is added, as done throughout.
			mainGrid.Children.Add (headerGrid);

			// Body
			var bodyGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow (bodyGrid, 1);
			var bodyStack = new StackLayout {
				IsClippedToBounds = true,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			// Vertical scrolling lets short screens reach the lower fields of the card, and the
			// scroll bar itself is hidden.
			var scrollView = new ScrollView {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				VerticalScrollBarVisibility = ScrollBarVisibility.Never
			};
			var scrollGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0
			};
			// Row 0 holds the banner. Row 1 is auto-sized with no children, so it has zero height.
			// Row 2, a default RowDefinition and therefore star-sized, holds the information card.
			scrollGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			scrollGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			scrollGrid.RowDefinitions.Add (new RowDefinition ());

			var bannerGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.White,
				RowSpacing = 0,
				ColumnSpacing = 0
			};
			Grid.SetRow (bannerGrid, 0);
			// The banner's first row is a fixed 160 units, and its second, star-sized row has no
			// children.
			bannerGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (160) });
			bannerGrid.RowDefinitions.Add (new RowDefinition ());
			var bannerContent = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (0, 30, 0, 0)
			};
			Grid.SetRow (bannerContent, 0);
			var bannerSurnameLabel = new CustomLabel {
				StyleId = "Bold",
				FontFamily = regularFont,
				FontSize = 28,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Start,
				TextColor = accentColor
			};
			// The banner shows the same Surname property that the card repeats in its first field.
			bannerSurnameLabel.SetBinding (Label.TextProperty, "Surname");
			bannerContent.Children.Add (bannerSurnameLabel);
			bannerGrid.Children.Add (bannerContent);
			scrollGrid.Children.Add (bannerGrid);

			// The top padding of -60 places the card 60 units above the top of its row, so it
			// overlaps the lower part of the 160-unit banner. The 30-unit side and 20-unit bottom
			// padding keep space around it.
			var information = new Grid {
				StyleId = "Information",
				IsVisible = true,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness (30, -60, 30, 20)
			};
			Grid.SetRow (information, 2);
			// Row 0 sizes to the card, and row 1 is a fixed 50-unit gap under it with no children.
			information.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			information.RowDefinitions.Add (new RowDefinition { Height = new GridLength (50) });

			var cardHost = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetRow (cardHost, 0);
			// The frame's 20-unit padding and the information grid's 30-unit side padding make the
			// field rows 100 units narrower than the screen. On a 360-wide screen that leaves 260
			// units of content.
			var cardFrame = new Frame {
				Padding = new Thickness (20),
				CornerRadius = 0,
				OutlineColor = Color.White,
				HasShadow = false,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BorderColor = Color.FromRgb (229, 229, 229)
			};

			var grdPersonalInfo = new Grid {
				StyleId = "GrdPersonalInfo",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				BackgroundColor = Color.White
			};
			// Of the ten rows, even rows 0, 2, 4, 6 and 8 hold the five field blocks, odd rows 1,
			// 3, 5 and 7 are 10-unit strips holding dividers, and row 9 is auto-sized with no
			// children. Adding a field means inserting two rows and shifting every later
			// Grid.SetRow index.
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = new GridLength (10) });
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = new GridLength (10) });
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = new GridLength (10) });
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = new GridLength (10) });
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grdPersonalInfo.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });

			// Surname
			var surnameGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0
			};
			Grid.SetRow (surnameGrid, 0);
			surnameGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (80, GridUnitType.Star) });
			surnameGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (20, GridUnitType.Star) });
			surnameGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			surnameGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			var surnameCaption = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 22,
				Text = (string)new TranslateExtension { Text = "LabelSurname" }.ProvideValue (null),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				LineBreakMode = LineBreakMode.WordWrap,
				TextColor = captionColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			Grid.SetColumn (surnameCaption, 0);
			Grid.SetRow (surnameCaption, 0);
			surnameGrid.Children.Add (surnameCaption);
			var surnameValue = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 26,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				LineBreakMode = LineBreakMode.WordWrap,
				TextColor = valueColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			// The value sits in row 1 beside the pencil, and the caption has row 0 to itself above
			// it.
			Grid.SetRow (surnameValue, 1);
			Grid.SetColumn (surnameValue, 0);
			surnameValue.SetBinding (Label.TextProperty, "Surname");
			surnameGrid.Children.Add (surnameValue);
			var surnameEditGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			// The edit grid fills the whole 20* cell, so its tap recognizer answers across that
			// cell and not only over the 24 by 30 icon.
			Grid.SetColumn (surnameEditGrid, 1);
			Grid.SetRow (surnameEditGrid, 1);
			var surnameEditTap = new TapGestureRecognizer ();
			// Unlike the other four fields, surname editing runs the page's own EditSurname_Tapped
			// handler instead of a bound command, so it works whatever the BindingContext holds.
			surnameEditTap.Tapped += EditSurname_Tapped;
			surnameEditGrid.GestureRecognizers.Add (surnameEditTap);
			var surnameEditImage = new Image {
				Source = "pencileblue.png",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				WidthRequest = 24,
				HeightRequest = 30
			};
			surnameEditGrid.Children.Add (surnameEditImage);
			surnameGrid.Children.Add (surnameEditGrid);
			grdPersonalInfo.Children.Add (surnameGrid);

			// A 1-unit line centred in the 10-unit row 1 separates surname from telephone.
			var surnameDivider = new BoxView {
				HeightRequest = 1,
				BackgroundColor = dividerColor,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow (surnameDivider, 1);
			grdPersonalInfo.Children.Add (surnameDivider);

			// Telephone number
			var phoneGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0
			};
			// The telephone block repeats the caption, value and pencil pattern in row 2, with its
			// divider in row 3.
			Grid.SetRow (phoneGrid, 2);
			phoneGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (80, GridUnitType.Star) });
			phoneGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (20, GridUnitType.Star) });
			phoneGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			phoneGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			var phoneCaption = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 22,
				Text = (string)new TranslateExtension { Text = "LabelTelephoneNo" }.ProvideValue (null),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				LineBreakMode = LineBreakMode.WordWrap,
				TextColor = captionColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.End
			};
			Grid.SetColumn (phoneCaption, 0);
			Grid.SetRow (phoneCaption, 0);
			phoneGrid.Children.Add (phoneCaption);
			var phoneValue = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 26,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				LineBreakMode = LineBreakMode.WordWrap,
				TextColor = valueColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			Grid.SetRow (phoneValue, 1);
			Grid.SetColumn (phoneValue, 0);
			phoneValue.SetBinding (Label.TextProperty, "TelephoneNumber");
			phoneGrid.Children.Add (phoneValue);
			var phoneEditGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn (phoneEditGrid, 1);
			Grid.SetRow (phoneEditGrid, 1);
			var phoneEditTap = new TapGestureRecognizer ();
			// If the context has no ChangePhoneNumberCommand, the recognizer's command stays null
			// and a tap does nothing.
			phoneEditTap.SetBinding (TapGestureRecognizer.CommandProperty, "ChangePhoneNumberCommand");
			phoneEditGrid.GestureRecognizers.Add (phoneEditTap);
			var phoneEditImage = new Image {
				Source = "pencileblue.png",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				WidthRequest = 24,
				HeightRequest = 30,
				Margin = new Thickness (0, 0, 0, 5)
			};
			phoneEditGrid.Children.Add (phoneEditImage);
			phoneGrid.Children.Add (phoneEditGrid);
			grdPersonalInfo.Children.Add (phoneGrid);

			var phoneDivider = new BoxView {
				HeightRequest = 1,
				BackgroundColor = dividerColor,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow (phoneDivider, 3);
			grdPersonalInfo.Children.Add (phoneDivider);

			// E-mail
			var emailGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0
			};
			Grid.SetRow (emailGrid, 4);
			emailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
			emailGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (40) });
			emailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			emailGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			var emailCaption = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 22,
				Text = (string)new TranslateExtension { Text = "LabelEmail" }.ProvideValue (null),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				LineBreakMode = LineBreakMode.WordWrap,
				TextColor = captionColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.End
			};
			Grid.SetColumn (emailCaption, 0);
			Grid.SetRow (emailCaption, 0);
			emailGrid.Children.Add (emailCaption);
			var emailValue = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 26,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				LineBreakMode = LineBreakMode.WordWrap,
				TextColor = valueColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			Grid.SetRow (emailValue, 1);
			Grid.SetColumn (emailValue, 0);
			// Long addresses wrap (WordWrap), which makes the auto-sized row 4 taller and pushes
			// the later fields down.
			emailValue.SetBinding (Label.TextProperty, "Email");
			emailGrid.Children.Add (emailValue);
			var emailEditGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn (emailEditGrid, 1);
			Grid.SetRow (emailEditGrid, 1);
			var emailEditTap = new TapGestureRecognizer ();
			emailEditTap.SetBinding (TapGestureRecognizer.CommandProperty, "ChangeEmailCommand");
			emailEditGrid.GestureRecognizers.Add (emailEditTap);
			var emailEditImage = new Image {
				Source = "pencileblue.png",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				WidthRequest = 24,
				HeightRequest = 30,
				Margin = new Thickness (0, 0, 0, 5)
			};
			emailEditGrid.Children.Add (emailEditImage);
			emailGrid.Children.Add (emailEditGrid);
			grdPersonalInfo.Children.Add (emailGrid);

			var emailDivider = new BoxView {
				HeightRequest = 1,
				BackgroundColor = dividerColor,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow (emailDivider, 5);
			grdPersonalInfo.Children.Add (emailDivider);

			// Line ID
			var lineGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0
			};
			// The Line ID block goes in row 6, and its divider in row 7.
			Grid.SetRow (lineGrid, 6);
			lineGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (80, GridUnitType.Star) });
			lineGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (20, GridUnitType.Star) });
			lineGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			lineGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			var lineCaption = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 22,
				Text = (string)new TranslateExtension { Text = "LabelLineId" }.ProvideValue (null),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				LineBreakMode = LineBreakMode.WordWrap,
				TextColor = captionColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.End
			};
			Grid.SetColumn (lineCaption, 0);
			Grid.SetRow (lineCaption, 0);
			lineGrid.Children.Add (lineCaption);
			// Unlike the earlier value labels, this one and the Facebook value set no
			// LineBreakMode or text alignment and fill horizontally, so they keep the Label
			// defaults.
			var lineValue = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 26,
				TextColor = valueColor,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow (lineValue, 1);
			Grid.SetColumn (lineValue, 0);
			lineValue.SetBinding (Label.TextProperty, "LineId");
			lineGrid.Children.Add (lineValue);
			var lineEditGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn (lineEditGrid, 1);
			Grid.SetRow (lineEditGrid, 1);
			var lineEditTap = new TapGestureRecognizer ();
			lineEditTap.SetBinding (TapGestureRecognizer.CommandProperty, "ChangeLineCommand");
			lineEditGrid.GestureRecognizers.Add (lineEditTap);
			var lineEditImage = new Image {
				Source = "pencileblue.png",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				WidthRequest = 24,
				HeightRequest = 30,
				Margin = new Thickness (0, 0, 0, 5)
			};
			lineEditGrid.Children.Add (lineEditImage);
			lineGrid.Children.Add (lineEditGrid);
			grdPersonalInfo.Children.Add (lineGrid);

			var lineDivider = new BoxView {
				HeightRequest = 1,
				BackgroundColor = dividerColor,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center
			};
			Grid.SetRow (lineDivider, 7);
			grdPersonalInfo.Children.Add (lineDivider);

			// Facebook ID
			var facebookGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0
			};
			// The Facebook block is the last field, in row 8, with no divider under it.
			Grid.SetRow (facebookGrid, 8);
			facebookGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (80, GridUnitType.Star) });
			facebookGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (20, GridUnitType.Star) });
			facebookGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			facebookGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			var facebookCaption = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 22,
				Text = (string)new TranslateExtension { Text = "LabelFacebookId" }.ProvideValue (null),
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.EndAndExpand,
				LineBreakMode = LineBreakMode.WordWrap,
				TextColor = captionColor,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.End
			};
			Grid.SetColumn (facebookCaption, 0);
			Grid.SetRow (facebookCaption, 0);
			facebookGrid.Children.Add (facebookCaption);
			var facebookValue = new CustomLabel {
				StyleId = "Regular",
				FontFamily = regularFont,
				FontSize = 26,
				TextColor = valueColor,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			Grid.SetRow (facebookValue, 1);
			Grid.SetColumn (facebookValue, 0);
			facebookValue.SetBinding (Label.TextProperty, "FacebookId");
			facebookGrid.Children.Add (facebookValue);
			var facebookEditGrid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn (facebookEditGrid, 1);
			Grid.SetRow (facebookEditGrid, 1);
			var facebookEditTap = new TapGestureRecognizer ();
			facebookEditTap.SetBinding (TapGestureRecognizer.CommandProperty, "ChangeFacebookCommand");
			facebookEditGrid.GestureRecognizers.Add (facebookEditTap);
			var facebookEditImage = new Image {
				Source = "pencileblue.png",
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				WidthRequest = 24,
				HeightRequest = 30,
				Margin = new Thickness (0, 0, 0, 5)
			};
			facebookEditGrid.Children.Add (facebookEditImage);
			facebookGrid.Children.Add (facebookEditGrid);
			grdPersonalInfo.Children.Add (facebookGrid);

			// Assembly runs inside out: the field grid goes into the frame, the frame into its
			// host, the host into the information grid, and so on upward until mainGrid is added
			// to rootGrid.
			cardFrame.Content = grdPersonalInfo;
			cardHost.Children.Add (cardFrame);
			information.Children.Add (cardHost);
			scrollGrid.Children.Add (information);
			scrollView.Content = scrollGrid;
			bodyStack.Children.Add (scrollView);
			bodyGrid.Children.Add (bodyStack);
			mainGrid.Children.Add (bodyGrid);
			rootGrid.Children.Add (mainGrid);

			// Loading overlay
			var secondGrd = new Grid {
				StyleId = "SecondGrd",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// Visibility follows the Showloading property, so the overlay shows and hides as that
			// property changes, provided the context raises change notifications.
			secondGrd.SetBinding (VisualElement.IsVisibleProperty, "Showloading");
			// FFImageLoading's CachedImage loads and caches whatever source ImgeShowloading
			// supplies. AspectFill fills the 250-unit square, cropping the image if its aspect
			// ratio differs.
			var loadingImage = new CachedImage {
				Aspect = Aspect.AspectFill,
				HeightRequest = 250,
				WidthRequest = 250,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			loadingImage.SetBinding (CachedImage.SourceProperty, "ImgeShowloading");
			secondGrd.Children.Add (loadingImage);
			rootGrid.Children.Add (secondGrd);

			// An existing name scope on the page is reused; otherwise a new one is created and
			// attached. NameScope.RegisterName throws if a name is already in the scope, so a
			// second run of this method on the same page stops at the next line.
			INameScope nameScope = NameScope.GetNameScope (this) ?? new NameScope ();
			NameScope.SetNameScope (this, nameScope);
			nameScope.RegisterName ("Information", information);
			nameScope.RegisterName ("GrdPersonalInfo", grdPersonalInfo);
			nameScope.RegisterName ("SecondGrd", secondGrd);
			// The fields hold the same objects that were just registered, so other code can use
			// either the field or a name lookup.
			Information = information;
			GrdPersonalInfo = grdPersonalInfo;
			SecondGrd = secondGrd;

			// Content is assigned only after every child and binding is in place, so the page
			// receives the complete tree in one step.
			Content = rootGrid;
		}
	}
}
