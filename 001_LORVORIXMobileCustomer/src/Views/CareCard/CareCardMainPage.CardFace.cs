/*
 * Builds the care card view in code: an orange header row shows the policy number between a left
 * and a right arrow, and a body row centres the card image, with the member's name laid over it,
 * across a background that is orange above and transparent below. The policy number, the card
 * image source, the name and the visibility of both arrows all come from bindings on the inherited
 * BindingContext, so nothing appears until a context with those properties is set. Taps on the
 * arrows and on the card go to the page's handlers. A private helper picks a phone or tablet value
 * per platform for font sizes and margins.
 */
using FFImageLoading.Forms;
using LORVORIX.MobileCustomer.CustomControl;
using Newtonsoft.Json;
using System.Net.Http;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Plugin.Share.Abstractions;
using Plugin.Share;
using LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl;
using SuaveControls.DynamicStackLayout;
using SimpleAuth;
using RestSharp;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
	public partial class CareCardMainPage : ContentPage
	{
		/// <summary>
		/// Returns a new view tree on each call, so the caller must place it in the page for the
		/// bindings and gesture handlers to take effect.
		/// </summary>
		private View LoadCareCardTemplate()
		{
			// Row 0 sizes to the header and row 1 takes the rest; the phone and tablet row sets
			// are the same.
			var layout = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				BackgroundColor = Color.Transparent,
				RowDefinitions = new OnIdiom<RowDefinitionCollection>
				{
					Phone = new RowDefinitionCollection
					{
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Star }
					},
					Tablet = new RowDefinitionCollection
					{
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = GridLength.Star }
					}
				}
			};

			// Header with policy number and navigation arrows
			var header = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0),
				BackgroundColor = Color.FromRgb(255, 102, 0),
				ColumnDefinitions =
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = new GridLength(50) },
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = new GridLength(50) },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};
			// The five columns are star, 50, auto, 50 and star, so the two equal star columns keep
			// the policy label centred with a fixed 50-unit arrow slot on each side.
			Grid.SetRow(header, 0);

			var leftArrow = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn(leftArrow, 1);
			// The binding path is a plain string read from the BindingContext, so a misspelt name
			// fails silently and leaves the default visibility.
			leftArrow.SetBinding(VisualElement.IsVisibleProperty, "LeftImgVisible");
			var leftTap = new TapGestureRecognizer();
			leftTap.Tapped += LeftImg_Tapped;
			leftArrow.GestureRecognizers.Add(leftTap);
			leftArrow.Children.Add(new Image
			{
				Source = "lefImg.png",
				WidthRequest = 16,
				HorizontalOptions = LayoutOptions.Center,
				Aspect = Aspect.AspectFit,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 }
			});
			header.Children.Add(leftArrow);

			var policyLabel = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.FromRgb(21, 15, 150),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = OnPlatformIdiom(
					new OnIdiom<double> { Phone = 20, Tablet = 25 },
					new OnIdiom<double> { Phone = 25, Tablet = 30 })
			};
			// Column 2 is the Auto column, so the header widens with the length of the policy
			// number.
			Grid.SetColumn(policyLabel, 2);
			policyLabel.SetBinding(Label.TextProperty, "PolicyNumber");
			policyLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
			header.Children.Add(policyLabel);

			var rightArrow = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			Grid.SetColumn(rightArrow, 3);
			rightArrow.SetBinding(VisualElement.IsVisibleProperty, "RightImgVisible");
			var rightTap = new TapGestureRecognizer();
			rightTap.Tapped += RightImg_Tapped;
			rightArrow.GestureRecognizers.Add(rightTap);
			rightArrow.Children.Add(new Image
			{
				Source = "RightImg.png",
				WidthRequest = 16,
				HorizontalOptions = LayoutOptions.Center,
				Aspect = Aspect.AspectFit,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 }
			});
			header.Children.Add(rightArrow);

			layout.Children.Add(header);

			// Body with the card image laid over a split background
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
			// The card sits in this star row under the auto-sized header.
			Grid.SetRow(body, 1);

			// Both body rows are star-sized and so equal in height, making the orange top half
			// continue the orange header behind the upper part of the card.
			var topBackground = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.FromRgb(255, 102, 0)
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
				Margin = new OnIdiom<Thickness>
				{
					Phone = new Thickness(25, 0),
					Tablet = new Thickness(50, 25)
				}
			};
			// Spanning both rows centres the card on the line where the orange background meets
			// the transparent one.
			Grid.SetRow(card, 0);
			Grid.SetRowSpan(card, 2);
			var cardTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
			cardTap.Tapped += Img_Tapped;
			card.GestureRecognizers.Add(cardTap);

			// 1012 by 638 is a requested size only; AspectFit scales the image down to fit the
			// space while keeping that ratio.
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

			// With no row or column set, this grid shares the card's single cell and draws over
			// the image, because it is added after it. The margin places the name near the top of
			// the card.
			var nameGrid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = -3,
				Padding = new Thickness(0),
				Margin = OnPlatformIdiom(
					new OnIdiom<Thickness>
					{
						Phone = new Thickness(20, 25, 20, 0),
						Tablet = new Thickness(35, 25, 35, 0)
					},
					new OnIdiom<Thickness>
					{
						Phone = new Thickness(25, 20, 25, 0),
						Tablet = new Thickness(35, 20, 35, 0)
					})
			};

			var nameLabel = new CustomLabel
			{
				StyleId = "Bold",
				FontFamily = "Prompt-Bold.ttf#Prompt-Bold",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.Black,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = new OnIdiom<double> { Phone = 18, Tablet = 26 }
			};
			// The name follows MemberFullName on the same BindingContext as the card image, so
			// both change together when the context changes.
			nameLabel.SetBinding(Label.TextProperty, "MemberFullName");
			nameLabel.SetValue(CustomLabel.CardFontProperty, true);
			nameGrid.Children.Add(nameLabel);

			card.Children.Add(nameGrid);
			body.Children.Add(card);
			layout.Children.Add(body);

			return layout;
		}

		/// <summary>
		/// The implicit conversion from OnIdiom&lt;T&gt; to T resolves the idiom. For example, a
		/// policy-label font size of Phone 20, Tablet 25 for iOS and Phone 25, Tablet 30 for
		/// Android gives 20 on an iOS phone and 30 on an Android tablet.
		/// </summary>
		private static T OnPlatformIdiom<T>(OnIdiom<T> iOS, OnIdiom<T> android)
		{
			if (Device.RuntimePlatform == Device.iOS)
				return iOS;
			if (Device.RuntimePlatform == Device.Android)
				return android;
			// On any other platform the result is default(T), such as 0 for a double or a zero
			// Thickness.
			return default(T);
		}
	}
}
