/*
 * Builds, in code, the care card page's view tree. An orange header shows the policy number
 * between left and right arrow buttons. Below it, a card image with member and policy details laid
 * over it sits centred across an orange upper half and a transparent lower half. The data shown
 * comes from the page's binding context through property-path bindings, and taps on the arrows and
 * on the card go to the page's tapped handlers. Two helpers keep the many labels consistent:
 * CreateCardLabel applies the shared label defaults, and IdiomSize picks phone or tablet sizes.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CareCardMainPage : ContentPage
	{	
		public CareCardMainPage ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Returns a two-row Grid: an Auto-height header row and a Star body row that takes the
		/// remaining height. Children are placed with Grid attached properties, and a child with no
		/// SetRow or SetColumn stays in row 0, column 0, which is how the card image and its
		/// details end up sharing one cell.
		/// </summary>
		private View CreateCareCardView()
		{
			var root = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				BackgroundColor = Color.Transparent,
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Auto },
					new RowDefinition { Height = GridLength.Star }
				}
			};

			// Header with the policy number and the arrows to switch cards
			var header = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0),
				BackgroundColor = Color.FromHex("#FF6600"),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = new GridLength(50) },
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = new GridLength(50) },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			// Header columns are Star, 50, Auto, 50, Star. The two Star columns split the leftover
			// width equally, so the policy number in the Auto column stays centred with a fixed
			// 50-wide arrow slot on each side.
			Grid.SetRow(header, 0);

			var leftGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn(leftGrid, 1);
			// Visibility is bound to LeftImgVisible, so the arrow image and its tap area appear
			// and disappear together.
			leftGrid.SetBinding(VisualElement.IsVisibleProperty, "LeftImgVisible");
			// The recognizer sits on the column's grid rather than on the small image, so a tap
			// anywhere in the 50-wide slot raises LeftImg_Tapped.
			var leftTap = new TapGestureRecognizer();
			leftTap.Tapped += LeftImg_Tapped;
			leftGrid.GestureRecognizers.Add(leftTap);
			// Width is fixed at 16, while the height comes from IdiomSize: 16 on a phone and 20 on
			// a tablet.
			leftGrid.Children.Add(new Image
			{
				Source = "lefImg.png",
				WidthRequest = 16,
				HorizontalOptions = LayoutOptions.Center,
				Aspect = Aspect.AspectFit,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = IdiomSize(16, 20)
			});
			header.Children.Add(leftGrid);

			var policyNumberLabel = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
				FontSize = 24,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.FromHex("#150F96"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			Grid.SetColumn(policyNumberLabel, 2);
			policyNumberLabel.SetBinding(Label.TextProperty, "PolicyNumber");
			policyNumberLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
			// Replaces the FontSize of 24 set above with per-platform, per-idiom values: on iOS 20
			// for a phone and 30 for a tablet, and on Android 25 and 35.
			policyNumberLabel.FontSize = new OnPlatform<double>
			{
				Platforms =
				{
					new On { Platform = new[] { "iOS" }, Value = new OnIdiom<double> { Phone = 20, Tablet = 30 } },
					new On { Platform = new[] { "Android" }, Value = new OnIdiom<double> { Phone = 25, Tablet = 35 } }
				}
			};
			header.Children.Add(policyNumberLabel);

			var rightGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn(rightGrid, 3);
			// Mirrors the left arrow: it is bound to RightImgVisible, and a tap anywhere in column
			// 3 raises RightImg_Tapped.
			rightGrid.SetBinding(VisualElement.IsVisibleProperty, "RightImgVisible");
			var rightTap = new TapGestureRecognizer();
			rightTap.Tapped += RightImg_Tapped;
			rightGrid.GestureRecognizers.Add(rightTap);
			rightGrid.Children.Add(new Image
			{
				Source = "RightImg.png",
				WidthRequest = 16,
				HorizontalOptions = LayoutOptions.Center,
				Aspect = Aspect.AspectFit,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = IdiomSize(16, 20)
			});
			header.Children.Add(rightGrid);

			root.Children.Add(header);

			// Body: half orange, half transparent, with the card centred over both
			var body = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent,
				RowDefinitions =
				{
					new RowDefinition { Height = GridLength.Star },
					new RowDefinition { Height = GridLength.Star }
				}
			};
			// Two equal Star rows split the body height in half. The top half is painted in the
			// header's orange, so that colour runs down to the card's middle.
			Grid.SetRow(body, 1);

			var topBackground = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.FromHex("#FF6600")
			};
			Grid.SetRow(topBackground, 0);
			body.Children.Add(topBackground);

			var bottomBackground = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent
			};
			Grid.SetRow(bottomBackground, 1);
			body.Children.Add(bottomBackground);

			var card = new Grid
			{
				Padding = new Thickness(0),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0,
				Margin = new OnIdiom<Thickness> { Phone = new Thickness(25, 0), Tablet = new Thickness(50, 0) }
			};
			Grid.SetRow(card, 0);
			// Spanning both rows and centring vertically puts the card's midpoint on the line
			// between the orange and transparent halves.
			Grid.SetRowSpan(card, 2);
			// A single tap anywhere on the card, whether on the image or the overlaid text, raises
			// Img_Tapped.
			var cardTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			cardTap.Tapped += Img_Tapped;
			card.GestureRecognizers.Add(cardTap);

			// Requests 1012 by 638 with AspectFit, so the image keeps its proportions within the
			// space left after the card's side margins of 25 on a phone or 50 on a tablet.
			var cardImage = new CachedImage
			{
				WidthRequest = 1012,
				HeightRequest = 638,
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			cardImage.SetBinding(CachedImage.SourceProperty, "FrontCardShow");
			card.Children.Add(cardImage);

			// A RowSpacing of -3 overlaps consecutive rows slightly, which tightens the line
			// spacing of the stacked labels.
			var details = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = -3,
				Padding = new Thickness(0),
				Margin = new OnPlatform<Thickness>
				{
					Platforms =
					{
						new On { Platform = new[] { "iOS" }, Value = new OnIdiom<Thickness> { Phone = new Thickness(15, 0, 15, 15), Tablet = new Thickness(35, 0, 80, 15) } },
						new On { Platform = new[] { "Android" }, Value = new OnIdiom<Thickness> { Phone = new Thickness(15, 5, 15, 10), Tablet = new Thickness(35, 5, 80, 15) } }
					}
				}
			};
			// Row 0 is a fixed blank band of 70 on a phone or 130 on a tablet that pushes the text
			// below the top of the card image. The loop then adds nine Auto rows, giving rows 0 to
			// 9, of which rows 1 to 9 hold content. Adding a new line of content needs another row
			// here.
			details.RowDefinitions.Add(new RowDefinition { Height = new GridLength(IdiomSize(70, 130)) });
			for (var i = 0; i < 9; i++)
				details.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			// The size passed to CreateCardLabel is only a starting value. The IdiomSize
			// assignment that follows sets the final size, here 10 on a phone and 20 on a tablet.
			var memberNameLabel = CreateCardLabel("Prompt-Bold.ttf#Prompt-Bold", 10);
			Grid.SetRow(memberNameLabel, 1);
			memberNameLabel.SetBinding(Label.TextProperty, "MemberFullName");
			memberNameLabel.FontSize = IdiomSize(10, 20);
			details.Children.Add(memberNameLabel);

			var subscriberLabel = CreateCardLabel("Prompt-Bold.ttf#Prompt-Bold", 10);
			Grid.SetRow(subscriberLabel, 2);
			// Binding paths must match the binding context's property names exactly as written,
			// including "Subsriber" and "CardsBenifitList". A path with no matching property
			// leaves the label empty instead of failing.
			subscriberLabel.SetBinding(Label.TextProperty, "Subsriber");
			subscriberLabel.Margin = new Thickness(0, 10, 0, 0);
			subscriberLabel.FontSize = IdiomSize(10, 18);
			details.Children.Add(subscriberLabel);

			var firstSpacer = CreateCardLabel("Prompt-Light.ttf#Prompt-Light", 5);
			Grid.SetRow(firstSpacer, 3);
			// A single space gives this Auto row the height of one line at its font size, which
			// acts as vertical spacing between the subscriber line and the numbers row.
			firstSpacer.Text = " ";
			firstSpacer.FontSize = IdiomSize(6, 15);
			details.Children.Add(firstSpacer);

			// Three Auto columns, each sized to its text, with 10 units between them, place the
			// policy, member and plan numbers side by side from the left instead of spreading them
			// across the card.
			var numbersGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing = 10,
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto }
				}
			};
			Grid.SetRow(numbersGrid, 4);

			var policyNoLabel = CreateCardLabel("Prompt-Light.ttf#Prompt-Light", 8);
			Grid.SetColumn(policyNoLabel, 0);
			policyNoLabel.SetBinding(Label.TextProperty, "PolicyNo");
			policyNoLabel.FontSize = IdiomSize(8, 15);
			numbersGrid.Children.Add(policyNoLabel);

			var memberNoLabel = CreateCardLabel("Prompt-Light.ttf#Prompt-Light", 8);
			Grid.SetColumn(memberNoLabel, 1);
			memberNoLabel.SetBinding(Label.TextProperty, "MemberNo");
			memberNoLabel.Margin = new Thickness(0);
			memberNoLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
			memberNoLabel.FontSize = IdiomSize(8, 15);
			numbersGrid.Children.Add(memberNoLabel);

			var planIdLabel = CreateCardLabel("Prompt-Light.ttf#Prompt-Light", 8);
			Grid.SetColumn(planIdLabel, 2);
			planIdLabel.SetBinding(Label.TextProperty, "PlanId");
			planIdLabel.Margin = new Thickness(0);
			planIdLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
			planIdLabel.FontSize = IdiomSize(8, 15);
			numbersGrid.Children.Add(planIdLabel);

			details.Children.Add(numbersGrid);

			// Uses the same three Auto columns as the numbers row, but only columns 0 and 1 are
			// filled, and a 4-unit top margin separates it from the numbers.
			var datesGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing = 10,
				Margin = new Thickness(0, 4, 0, 0),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto }
				}
			};
			Grid.SetRow(datesGrid, 5);

			var effectiveDateLabel = CreateCardLabel("Prompt-Light.ttf#Prompt-Light", 7);
			Grid.SetColumn(effectiveDateLabel, 0);
			effectiveDateLabel.SetBinding(Label.TextProperty, "EffectiveDate");
			effectiveDateLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
			effectiveDateLabel.FontSize = IdiomSize(6, 13);
			datesGrid.Children.Add(effectiveDateLabel);

			var expiryDateLabel = CreateCardLabel("Prompt-Light.ttf#Prompt-Light", 7);
			Grid.SetColumn(expiryDateLabel, 1);
			expiryDateLabel.SetBinding(Label.TextProperty, "ExpiryDate");
			expiryDateLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
			expiryDateLabel.FontSize = IdiomSize(6, 13);
			datesGrid.Children.Add(expiryDateLabel);

			details.Children.Add(datesGrid);

			var secondSpacer = CreateCardLabel("Prompt-Light.ttf#Prompt-Light", 3);
			Grid.SetRow(secondSpacer, 6);
			secondSpacer.Text = " ";
			secondSpacer.FontSize = IdiomSize(6, 13);
			details.Children.Add(secondSpacer);

			var benefitList = new RepeaterView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(0)
			};
			Grid.SetRow(benefitList, 7);
			benefitList.SetBinding(RepeaterView.ItemsSourceProperty, "CardsBenifitList");
			// Each item of the bound collection is rendered by CreateBenefitItemView through this
			// DataTemplate. The list sits in an Auto row, so more items push the remark row
			// further down.
			benefitList.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateBenefitItemView));
			details.Children.Add(benefitList);

			var thirdSpacer = CreateCardLabel("Prompt-Light.ttf#Prompt-Light", 5);
			Grid.SetRow(thirdSpacer, 8);
			thirdSpacer.Text = " ";
			// No IdiomSize is applied here, so this spacer keeps the initial size of 5 on every
			// device, and its StyleId changes from the helper's Bold to Light.
			thirdSpacer.StyleId = "Light";
			details.Children.Add(thirdSpacer);

			var remarkGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				Padding = new Thickness(0, 5, 0, 0),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			// The title takes an Auto column and the remark list the Star remainder, so remarks
			// lay out in the width beside the title. Start alignment keeps "Remark " level with
			// the top of the list.
			Grid.SetRow(remarkGrid, 9);

			var remarkTitleLabel = CreateCardLabel("Prompt-Light.ttf#Prompt-Light", 7);
			Grid.SetColumn(remarkTitleLabel, 0);
			remarkTitleLabel.Text = "Remark ";
			remarkTitleLabel.VerticalOptions = LayoutOptions.Start;
			remarkTitleLabel.VerticalTextAlignment = TextAlignment.Start;
			remarkTitleLabel.FontSize = IdiomSize(6, 13);
			remarkGrid.Children.Add(remarkTitleLabel);

			var remarkList = new RepeaterView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn(remarkList, 1);
			remarkList.SetBinding(RepeaterView.ItemsSourceProperty, "RemarkList");
			remarkList.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateRemarkItemView));
			remarkGrid.Children.Add(remarkList);

			details.Children.Add(remarkGrid);

			// Added after the image into the same cell, so the details are drawn over the card
			// artwork instead of below it.
			card.Children.Add(details);
			body.Children.Add(card);
			root.Children.Add(body);

			return root;
		}

		/// <summary>
		/// Makes a black, start-aligned, vertically centred CustomLabel with CardFontProperty set
		/// and StyleId Bold, whatever font is passed in. Callers then override the font size,
		/// layout options, margins or StyleId after it returns.
		/// </summary>
		private static CustomLabel CreateCardLabel(string fontFamily, double fontSize)
		{
			var label = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = fontFamily,
				FontSize = fontSize
			};
			label.SetValue(CustomLabel.CardFontProperty, true);
			label.HorizontalOptions = LayoutOptions.FillAndExpand;
			label.VerticalOptions = LayoutOptions.CenterAndExpand;
			label.TextColor = Color.Black;
			label.HorizontalTextAlignment = TextAlignment.Start;
			label.VerticalTextAlignment = TextAlignment.Center;
			return label;
		}

		/// <summary>
		/// Builds an OnIdiom&lt;double&gt; and returns it through that type's implicit conversion
		/// to double, which picks the value for the running device idiom. For example, IdiomSize(8,
		/// 15) yields 8 on a phone and 15 on a tablet.
		/// </summary>
		private static double IdiomSize(double phone, double tablet)
		{
			return new OnIdiom<double> { Phone = phone, Tablet = tablet };
		}
	}
}
