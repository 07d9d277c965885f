using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Claim
{
	public partial class ClaimStatusPage : ContentPage
	{
		#region - Action control -

		/// <summary>
		/// Builds one row view in code: a grid holding a fixed-height stack with a name label and a
		/// bottom separator line, returned as object; bindings resolve against whatever binding
		/// context the row receives.
		/// </summary>
		private object LoadDataTemplate()
		{

			StackLayout stackLayout = null;
			CustomControl.CustomLabel lblData = null;
			BoxView boxLine = null;
			Grid grid = null;

			grid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};

			stackLayout = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 45,
			};

			// A single tap anywhere on the 45-high stack raises InsuredSelected_Tapped, not only a
			// tap on the label text.
			var tapGesture = new TapGestureRecognizer();
			tapGesture.Tapped += InsuredSelected_Tapped;
			tapGesture.NumberOfTapsRequired = 1;

			stackLayout.GestureRecognizers.Add(tapGesture);
			lblData = new CustomControl.CustomLabel
			{
				StyleId = "Medium",
				FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
				FontSize = 22,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(15, 0, 15, 0),
				LineBreakMode = LineBreakMode.TailTruncation,
				TextColor = Color.FromHex("#4B4E53"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				IsCopyToClipBoard = true,
			};

			// The label text comes from the row's NameShow property; long names are cut at the end
			// rather than wrapped.
			lblData.SetBinding(Label.TextProperty, "NameShow");
			stackLayout.Children.Add(lblData);

			boxLine = new BoxView
			{
				HeightRequest = 1,
				BackgroundColor = Color.WhiteSmoke
			};

			boxLine.HorizontalOptions = LayoutOptions.FillAndExpand;
			// End alignment keeps the 1-unit separator at the bottom of the row, below the label.
			boxLine.VerticalOptions = LayoutOptions.End;

			//** Convert to String then compare to be Visible **//
			DataTrigger dataTrigger = new DataTrigger(typeof(BoxView));
			// When IsLastIndex is True the separator is hidden, so the final row draws no divider
			// under it.
			dataTrigger.Binding = new Binding("IsLastIndex");
			dataTrigger.Value = "True";
			Setter setter = new Setter { Property = BoxView.IsVisibleProperty };
			setter.Value = "False";
			// The setter applies this converted value, which replaces the plain string assigned on
			// the line before.
			setter.Value = new VisualElement.VisibilityConverter().ConvertFromInvariantString("False");
			dataTrigger.Setters.Add(setter);
			boxLine.Triggers.Add(dataTrigger);

			//** Convert to String then compare to be Visible **//
			dataTrigger = new DataTrigger(typeof(BoxView));
			// When IsLastIndex is False the separator is shown; a value that matches neither
			// trigger leaves the BoxView at its default visibility.
			dataTrigger.Binding = new Binding("IsLastIndex");
			dataTrigger.Value = "False";
			setter = new Setter { Property = BoxView.IsVisibleProperty };
			setter.Value = "True";
			setter.Value = new VisualElement.VisibilityConverter().ConvertFromInvariantString("True");
			dataTrigger.Setters.Add(setter);
			boxLine.Triggers.Add(dataTrigger);

			stackLayout.Children.Add(boxLine);

			grid.Children.Add(stackLayout);

			// The grid adds no layout of its own here beyond filling the space around the single
			// stack.
			return grid;

		}

		#endregion
	}
}
