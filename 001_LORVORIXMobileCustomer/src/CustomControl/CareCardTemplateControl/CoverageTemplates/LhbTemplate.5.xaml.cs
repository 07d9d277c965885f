/*
 * Content view loaded from its XAML layout, with a static factory that builds a view cell holding
 * one right-aligned, red, word-wrapped label bound to a claim value.
 */
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Helpers;

using Xamarin.Forms.Xaml;
using LORVORIX.MobileCustomer.ViewModel;
using LORVORIX.MobileCustomer.CustomControl;


namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
	public partial class LhbTemplate : ContentView
	{
		public LhbTemplate ()
		{
			InitializeComponent ();
		}

		private static ViewCell CreateClaimValueCell ()
		{
			var cell = new ViewCell ();
			// Each cell gets its own name scope, keeping names inside it apart from other cells
			// and the parent view.
			NameScope.SetNameScope (cell, new NameScope ());

			var claimValueLabel = new CustomLabel
			{
				StyleId = "Medium",
				FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
				FontSize = 22,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.StartAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.Start,
				TextColor = Color.FromRgb (210, 20, 4),
				LineBreakMode = LineBreakMode.WordWrap
			};
			// Text tracks the ClaimValue property of the cell's binding context, so it stays empty
			// until a context is set.
			claimValueLabel.SetBinding (Label.TextProperty, new Binding ("ClaimValue"));
			claimValueLabel.SetValue (CustomLabel.IsCopyToClipBoardProperty, true);

			cell.View = claimValueLabel;
			return cell;
		}
	}
}
