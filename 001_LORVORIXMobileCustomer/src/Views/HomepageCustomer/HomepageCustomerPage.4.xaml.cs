using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Models;
using Refractored.XamForms.PullToRefresh;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace LORVORIX.MobileCustomer.Views.HomepageCustomer
{
	public partial class HomepageCustomerPage : ContentPage
	{
		/// <summary>
		/// One menu tile: image, caption, subtext and whether its frame shows.
		/// </summary>
		public class HomeList
		{
			public string img{get; set;}
			public string ImgLabel{get; set;}
			public string SubText{get; set;}
			public bool IsFrameVisible { get; set; }
		}

		/// <summary>
		/// Makes the greeting list's rows from CreateHelloItemTemplate.
		/// </summary>
		private class SayHiTemplateLoader
		{
			public HomepageCustomerPage root;

			public object LoadDataTemplate() => root.CreateHelloItemTemplate().CreateContent();
		}

		/// <summary>
		/// Makes the menu's tiles: a HomeList's picture, caption and subtext on a grid that hands
		/// taps to HomeItem_Tapped; a tile whose IsFrameVisible is false is hidden.
		/// </summary>
		private class FlowColumnTemplateLoader
		{
			public HomepageCustomerPage root;

			public object LoadDataTemplate()
			{
				var tile = new Grid { RowSpacing = 5, Margin = new Thickness(5) };
				tile.SetBinding(VisualElement.IsVisibleProperty, "IsFrameVisible");
				var tap = new TapGestureRecognizer();
				tap.Tapped += root.HomeItem_Tapped;
				tile.GestureRecognizers.Add(tap);
				var image = new Image { HeightRequest = 30 };
				image.SetBinding(Image.SourceProperty, "img");
				var caption = new CustomLabel { StyleId = "Bold", FontSize = 17, HorizontalTextAlignment = TextAlignment.Center };
				caption.SetBinding(Label.TextProperty, "ImgLabel");
				var subText = new CustomLabel { StyleId = "Regular", FontSize = 14, HorizontalTextAlignment = TextAlignment.Center };
				subText.SetBinding(Label.TextProperty, "SubText");
				tile.Children.Add(image, 0, 0);
				tile.Children.Add(caption, 0, 1);
				tile.Children.Add(subText, 0, 2);
				return tile;
			}
		}

		private DataTemplate CreateHelloItemTemplate()
		{
			// The factory runs once per cell, so every cell gets its own label.
			return new DataTemplate(() =>
			{
				var labelHello = new CustomLabel
				{
					StyleId = "Bold",
					FontFamily = "DBHelvethaicaXBdv3.2.ttf#DBHelvethaicaXBdv3.2",
					FontSize = 23,
					TextColor = new Color(1, 0.4, 0, 1),
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.Center,
					Margin = new Thickness(5, 0)
				};
				// The label text comes from a "TitleShow" property on each bound item; items
				// without that property show no text.
				labelHello.SetBinding(Label.TextProperty, "TitleShow");
				return new ViewCell { View = labelHello };
			});
		}
	}
}
