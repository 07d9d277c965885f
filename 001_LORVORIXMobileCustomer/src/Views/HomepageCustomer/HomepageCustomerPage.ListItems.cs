/*
 * Supplies row data and cell templates for the customer homepage lists: HomeList carries each
 * row's image, texts and frame visibility, and the greeting template shows each item's TitleShow
 * text in bold orange.
 */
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
			/// <summary>
			/// Must be assigned before LoadDataTemplate runs, since that method reaches the page
			/// through it.
			/// </summary>
			public HomepageCustomerPage root;

			/// <summary>
			/// Builds a fresh template and cell on every call.
			/// </summary>
			public object LoadDataTemplate() => root.CreateHelloItemTemplate().CreateContent();
		}

		private DataTemplate CreateHelloItemTemplate()
		{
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
				// Bound items need a TitleShow property; otherwise the label stays empty.
				labelHello.SetBinding(Label.TextProperty, "TitleShow");
				return new ViewCell { View = labelHello };
			});
		}
	}
}
