/*
 * Builds, entirely in code, the view for one insured member on a care card. The view has a
 * tappable header row with the member's name and an up or down arrow, and a collapsible body below
 * it. The body holds a "view card" link plus a primary and an additional coverage section. Every
 * section has a title, a coloured column-header bar and a bindable list whose rows come from
 * CreatePrimaryCoverageItemView or CreateAdditionalCoverageItemView. All data reaches the tree
 * through bindings resolved against the inherited BindingContext, and taps are routed to
 * CoInsured_Tapped and ViewCard_Tapped.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
	public partial class BauMultiInsuredTemplate : ContentView
	{
		/// <summary>
		/// Creates a brand-new control tree on every call and caches nothing, so each member gets
		/// its own controls, bindings and gesture recognizers. The BindingContext must expose
		/// NameShow, IsDownImgVisible, IsUpImageVisible, CollapseFlag and a MemberPolicy with the
		/// HasPrimaryCoverages, PrimaryCoverages, HasAdditionalCoverages and AdditionalCoverages
		/// members.
		/// </summary>
		private View CreateInsuredMemberView()
		{
			// Resolves a localisation key by calling TranslateExtension.ProvideValue with a null
			// service provider and casting the result to string. The texts it returns are assigned
			// once as plain strings, not bound, so they do not change if the language changes
			// after the view is built.
			string Translate(string key) => (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);

			// Spacing 0 makes the header row and the collapsible body touch, with no gap between
			// them.
			StackLayout __rootElement = new StackLayout();
			__rootElement.HorizontalOptions = LayoutOptions.FillAndExpand;
			__rootElement.VerticalOptions = LayoutOptions.StartAndExpand;
			__rootElement.Padding = new Thickness(0d);
			__rootElement.Spacing = 0;

			// The whole header grid is the tap target, so a tap on either the name or the arrow
			// column reaches the same handler. Column 0 is star-sized for the name and column 1 is
			// a fixed 40 units for the arrow, so long names cannot squeeze the arrow.
			Grid __trtbGrid = new Grid();
			__trtbGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
			__trtbGrid.VerticalOptions = LayoutOptions.FillAndExpand;
			__trtbGrid.Padding = new Thickness(5, 5);
			TapGestureRecognizer __trtbGrid_Tapped3_GestureRecognizer = new TapGestureRecognizer();
			// The handler is subscribed on a recognizer created per view. Its sender is this
			// header grid, whose inherited BindingContext is the same object the bindings below
			// read.
			__trtbGrid_Tapped3_GestureRecognizer.Tapped += CoInsured_Tapped;
			__trtbGrid_Tapped3_GestureRecognizer.NumberOfTapsRequired = 1;
			__trtbGrid.GestureRecognizers.Add(__trtbGrid_Tapped3_GestureRecognizer);
			ColumnDefinition __trtbGrid_ColumnDefinition1 = new ColumnDefinition();
			__trtbGrid_ColumnDefinition1.Width = GridLength.Star;
			__trtbGrid.ColumnDefinitions.Add(__trtbGrid_ColumnDefinition1);
			ColumnDefinition __trtbGrid_ColumnDefinition2 = new ColumnDefinition();
			__trtbGrid_ColumnDefinition2.Width = new GridLength(40);
			__trtbGrid.ColumnDefinitions.Add(__trtbGrid_ColumnDefinition2);

			// Column 0 label that shows the member name from NameShow. Text and alignment start at
			// the left, and the label is centred vertically in the row.
			CustomLabel __trtbGrid_CustomLabel1 = new CustomLabel();
			Grid.SetColumn(__trtbGrid_CustomLabel1, 0);
			__trtbGrid_CustomLabel1.StyleId = "Medium";
			__trtbGrid_CustomLabel1.FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
			__trtbGrid_CustomLabel1.FontSize = 22;
			__trtbGrid_CustomLabel1.SetBinding(Label.TextProperty, "NameShow");
			__trtbGrid_CustomLabel1.HorizontalOptions = LayoutOptions.StartAndExpand;
			__trtbGrid_CustomLabel1.VerticalOptions = LayoutOptions.CenterAndExpand;
			__trtbGrid_CustomLabel1.Margin = new Thickness(0, 0, 0, 0);
			// This colour is built from the same RGBA components for the name, the link, the
			// underline and both header bars, so changing the theme colour means editing every
			// occurrence.
			__trtbGrid_CustomLabel1.TextColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1);
			__trtbGrid_CustomLabel1.HorizontalTextAlignment = TextAlignment.Start;
			__trtbGrid_CustomLabel1.VerticalTextAlignment = TextAlignment.Center;
			// Only this name label sets the CustomLabel clipboard flag. The coverage titles and
			// headers leave it at its default.
			__trtbGrid_CustomLabel1.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
			__trtbGrid.Children.Add(__trtbGrid_CustomLabel1);

			// Both arrow images sit in the same single cell of this inner grid and overlap. Which
			// one shows depends only on the two visibility bindings, so the BindingContext must
			// keep IsDownImgVisible and IsUpImageVisible opposite, or both or neither will appear.
			Grid __trtbGrid_Grid1 = new Grid();
			Grid.SetColumn(__trtbGrid_Grid1, 1);
			__trtbGrid_Grid1.HorizontalOptions = LayoutOptions.FillAndExpand;
			__trtbGrid_Grid1.VerticalOptions = LayoutOptions.FillAndExpand;
			__trtbGrid_Grid1.Padding = new Thickness(0, 5);
			Image __trtbGrid_Grid1_Image1 = new Image();
			__trtbGrid_Grid1_Image1.Source = "dropdown.png";
			__trtbGrid_Grid1_Image1.SetBinding(VisualElement.IsVisibleProperty, "IsDownImgVisible");
			__trtbGrid_Grid1_Image1.HeightRequest = 20;
			__trtbGrid_Grid1_Image1.WidthRequest = 16;
			__trtbGrid_Grid1_Image1.HorizontalOptions = LayoutOptions.Center;
			__trtbGrid_Grid1_Image1.Aspect = Aspect.AspectFit;
			__trtbGrid_Grid1_Image1.VerticalOptions = LayoutOptions.Center;
			__trtbGrid_Grid1.Children.Add(__trtbGrid_Grid1_Image1);
			Image __trtbGrid_Grid1_Image2 = new Image();
			__trtbGrid_Grid1_Image2.Source = "UpArrow.png";
			__trtbGrid_Grid1_Image2.SetBinding(VisualElement.IsVisibleProperty, "IsUpImageVisible");
			__trtbGrid_Grid1_Image2.HeightRequest = 20;
			__trtbGrid_Grid1_Image2.WidthRequest = 16;
			__trtbGrid_Grid1_Image2.HorizontalOptions = LayoutOptions.Center;
			__trtbGrid_Grid1_Image2.Aspect = Aspect.AspectFit;
			__trtbGrid_Grid1_Image2.VerticalOptions = LayoutOptions.Center;
			__trtbGrid_Grid1.Children.Add(__trtbGrid_Grid1_Image2);
			__trtbGrid.Children.Add(__trtbGrid_Grid1);
			__rootElement.Children.Add(__trtbGrid);

			// The entire body, including the link and both coverage lists, is shown or hidden
			// through CollapseFlag. Spacing 10 separates the link, the primary section and the
			// additional section.
			StackLayout __stkpnl_StackLayout2 = new StackLayout();
			__stkpnl_StackLayout2.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout2.VerticalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_StackLayout2.Padding = new Thickness(0d);
			__stkpnl_StackLayout2.Spacing = 10;
			__stkpnl_StackLayout2.SetBinding(VisualElement.IsVisibleProperty, "CollapseFlag");

			// Column 0 is Auto-sized, so its width follows the translated label text, and the
			// 1-unit BoxView in row 1 of the same column becomes an underline exactly as wide as
			// that text. Start alignment keeps the grid, and so its tap area, from stretching
			// across the panel.
			Grid __stkpnl_Grid2 = new Grid();
			__stkpnl_Grid2.HorizontalOptions = LayoutOptions.Start;
			__stkpnl_Grid2.VerticalOptions = LayoutOptions.CenterAndExpand;
			__stkpnl_Grid2.Padding = new Thickness(5, 0);
			__stkpnl_Grid2.RowSpacing = 0;
			ColumnDefinition __stkpnl_Grid2_ColumnDefinition3 = new ColumnDefinition();
			__stkpnl_Grid2_ColumnDefinition3.Width = GridLength.Auto;
			__stkpnl_Grid2.ColumnDefinitions.Add(__stkpnl_Grid2_ColumnDefinition3);
			ColumnDefinition __stkpnl_Grid2_ColumnDefinition4 = new ColumnDefinition();
			__stkpnl_Grid2_ColumnDefinition4.Width = GridLength.Star;
			__stkpnl_Grid2.ColumnDefinitions.Add(__stkpnl_Grid2_ColumnDefinition4);
			RowDefinition __stkpnl_Grid2_RowDefinition3 = new RowDefinition();
			__stkpnl_Grid2_RowDefinition3.Height = GridLength.Auto;
			__stkpnl_Grid2.RowDefinitions.Add(__stkpnl_Grid2_RowDefinition3);
			RowDefinition __stkpnl_Grid2_RowDefinition4 = new RowDefinition();
			__stkpnl_Grid2_RowDefinition4.Height = GridLength.Auto;
			__stkpnl_Grid2.RowDefinitions.Add(__stkpnl_Grid2_RowDefinition4);
			TapGestureRecognizer __stkpnl_Grid2_Tapped4_GestureRecognizer = new TapGestureRecognizer();
			// Taps on the link go to ViewCard_Tapped rather than the header handler. They are
			// caught by this grid's own recognizer inside the body, not by the header grid above.
			__stkpnl_Grid2_Tapped4_GestureRecognizer.Tapped += ViewCard_Tapped;
			__stkpnl_Grid2_Tapped4_GestureRecognizer.NumberOfTapsRequired = 1;
			__stkpnl_Grid2.GestureRecognizers.Add(__stkpnl_Grid2_Tapped4_GestureRecognizer);

			CustomLabel __stkpnl_Grid2_Label1 = new CustomLabel();
			Grid.SetColumn(__stkpnl_Grid2_Label1, 0);
			Grid.SetRow(__stkpnl_Grid2_Label1, 0);
			__stkpnl_Grid2_Label1.StyleId = "Medium";
			__stkpnl_Grid2_Label1.FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
			__stkpnl_Grid2_Label1.FontSize = 18;
			__stkpnl_Grid2_Label1.Text = Translate("labelViewCareCard");
			__stkpnl_Grid2_Label1.HorizontalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_Grid2_Label1.VerticalOptions = LayoutOptions.CenterAndExpand;
			__stkpnl_Grid2_Label1.Margin = new Thickness(0, 0, 0, 0);
			__stkpnl_Grid2_Label1.TextColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1);
			__stkpnl_Grid2_Label1.HorizontalTextAlignment = TextAlignment.Start;
			__stkpnl_Grid2_Label1.VerticalTextAlignment = TextAlignment.Center;
			__stkpnl_Grid2.Children.Add(__stkpnl_Grid2_Label1);

			// Row 1, column 0: a 1-unit-high box in the link colour that acts as the underline.
			BoxView __stkpnl_Grid2_BoxView1 = new BoxView();
			Grid.SetColumn(__stkpnl_Grid2_BoxView1, 0);
			Grid.SetRow(__stkpnl_Grid2_BoxView1, 1);
			__stkpnl_Grid2_BoxView1.BackgroundColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1);
			__stkpnl_Grid2_BoxView1.HeightRequest = 1;
			__stkpnl_Grid2_BoxView1.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_Grid2_BoxView1.VerticalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_Grid2.Children.Add(__stkpnl_Grid2_BoxView1);
			__stkpnl_StackLayout2.Children.Add(__stkpnl_Grid2);

			// The primary section shows only while MemberPolicy.HasPrimaryCoverages is true. The
			// binding path goes through MemberPolicy, so it re-evaluates when MemberPolicy is
			// replaced, provided the BindingContext raises change notifications for it.
			StackLayout __stkpnl_PriBenifit1 = new StackLayout();
			__stkpnl_PriBenifit1.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_PriBenifit1.VerticalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_PriBenifit1.Padding = new Thickness(0d);
			__stkpnl_PriBenifit1.SetBinding(VisualElement.IsVisibleProperty, "MemberPolicy.HasPrimaryCoverages");

			// Section title row with a transparent background and black text, padded 5 units all
			// round.
			StackLayout __stkpnl_StackLayout3 = new StackLayout();
			__stkpnl_StackLayout3.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout3.VerticalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout3.BackgroundColor = Color.Transparent;
			__stkpnl_StackLayout3.Padding = new Thickness(5, 5);
			CustomLabel __stkpnl_StackLayout3_Label2 = new CustomLabel();
			__stkpnl_StackLayout3_Label2.Text = Translate("labelMainCoverage");
			__stkpnl_StackLayout3_Label2.StyleId = "Medium";
			__stkpnl_StackLayout3_Label2.FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
			__stkpnl_StackLayout3_Label2.FontSize = 22;
			__stkpnl_StackLayout3_Label2.HorizontalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_StackLayout3_Label2.VerticalOptions = LayoutOptions.CenterAndExpand;
			__stkpnl_StackLayout3_Label2.HorizontalTextAlignment = TextAlignment.Start;
			__stkpnl_StackLayout3_Label2.VerticalTextAlignment = TextAlignment.Center;
			__stkpnl_StackLayout3_Label2.TextColor = Color.Black;
			__stkpnl_StackLayout3.Children.Add(__stkpnl_StackLayout3_Label2);
			__stkpnl_PriBenifit1.Children.Add(__stkpnl_StackLayout3);

			// Horizontal header bar in the theme colour with white text. The first label uses
			// StartAndExpand and the second EndAndExpand, which pushes the two column titles to
			// opposite edges.
			StackLayout __stkpnl_StackLayout4 = new StackLayout();
			__stkpnl_StackLayout4.Orientation = StackOrientation.Horizontal;
			__stkpnl_StackLayout4.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout4.VerticalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout4.BackgroundColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1);
			__stkpnl_StackLayout4.Padding = new Thickness(10, 5, 10, 5);
			CustomLabel __stkpnl_StackLayout4_Label3 = new CustomLabel();
			__stkpnl_StackLayout4_Label3.Text = Translate("LblBenifitsLst");
			__stkpnl_StackLayout4_Label3.StyleId = "Medium";
			__stkpnl_StackLayout4_Label3.FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
			__stkpnl_StackLayout4_Label3.FontSize = 22;
			__stkpnl_StackLayout4_Label3.HorizontalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_StackLayout4_Label3.VerticalOptions = LayoutOptions.CenterAndExpand;
			__stkpnl_StackLayout4_Label3.HorizontalTextAlignment = TextAlignment.Start;
			__stkpnl_StackLayout4_Label3.VerticalTextAlignment = TextAlignment.Center;
			__stkpnl_StackLayout4_Label3.TextColor = Color.White;
			__stkpnl_StackLayout4.Children.Add(__stkpnl_StackLayout4_Label3);
			CustomLabel __stkpnl_StackLayout4_Label4 = new CustomLabel();
			__stkpnl_StackLayout4_Label4.Text = Translate("LblBenefit");
			__stkpnl_StackLayout4_Label4.StyleId = "Medium";
			__stkpnl_StackLayout4_Label4.FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
			__stkpnl_StackLayout4_Label4.FontSize = 22;
			__stkpnl_StackLayout4_Label4.HorizontalOptions = LayoutOptions.EndAndExpand;
			__stkpnl_StackLayout4_Label4.VerticalOptions = LayoutOptions.CenterAndExpand;
			__stkpnl_StackLayout4_Label4.HorizontalTextAlignment = TextAlignment.Start;
			__stkpnl_StackLayout4_Label4.VerticalTextAlignment = TextAlignment.Center;
			__stkpnl_StackLayout4_Label4.TextColor = Color.White;
			__stkpnl_StackLayout4.Children.Add(__stkpnl_StackLayout4_Label4);
			__stkpnl_PriBenifit1.Children.Add(__stkpnl_StackLayout4);

			StackLayout __stkpnl_StackLayout5 = new StackLayout();
			// Rows come from MemberPolicy.PrimaryCoverages through BindableLayout. An empty or
			// null collection renders no rows but leaves the title and header bar visible, since
			// those depend only on HasPrimaryCoverages.
			__stkpnl_StackLayout5.SetBinding(BindableLayout.ItemsSourceProperty, "MemberPolicy.PrimaryCoverages");
			__stkpnl_StackLayout5.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout5.VerticalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_StackLayout5.Padding = new Thickness(0d);
			// Spacing 0 makes primary coverage rows touch. The additional list below does not set
			// Spacing, so it keeps the StackLayout default gap and the two lists space their rows
			// differently.
			__stkpnl_StackLayout5.Spacing = 0d;
			// DataTemplate with a factory calls CreatePrimaryCoverageItemView once per item. That
			// method must therefore return a new view each time, because one view instance cannot
			// be the child of several rows.
			BindableLayout.SetItemTemplate(__stkpnl_StackLayout5, new DataTemplate(CreatePrimaryCoverageItemView));
			__stkpnl_PriBenifit1.Children.Add(__stkpnl_StackLayout5);
			__stkpnl_StackLayout2.Children.Add(__stkpnl_PriBenifit1);

			// Mirrors the primary section but is driven by HasAdditionalCoverages and
			// AdditionalCoverages. A layout change to one section's title or header bar usually
			// has to be repeated in the other.
			StackLayout __stkpnl_AddBenifit2 = new StackLayout();
			__stkpnl_AddBenifit2.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_AddBenifit2.VerticalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_AddBenifit2.Padding = new Thickness(0d);
			__stkpnl_AddBenifit2.SetBinding(VisualElement.IsVisibleProperty, "MemberPolicy.HasAdditionalCoverages");

			StackLayout __stkpnl_StackLayout6 = new StackLayout();
			__stkpnl_StackLayout6.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout6.VerticalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout6.BackgroundColor = Color.Transparent;
			__stkpnl_StackLayout6.Padding = new Thickness(5, 5);
			CustomLabel __stkpnl_StackLayout6_Label5 = new CustomLabel();
			__stkpnl_StackLayout6_Label5.Text = Translate("labelAdditionalCoverage");
			__stkpnl_StackLayout6_Label5.StyleId = "Medium";
			__stkpnl_StackLayout6_Label5.FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
			__stkpnl_StackLayout6_Label5.FontSize = 22;
			__stkpnl_StackLayout6_Label5.HorizontalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_StackLayout6_Label5.VerticalOptions = LayoutOptions.CenterAndExpand;
			__stkpnl_StackLayout6_Label5.HorizontalTextAlignment = TextAlignment.Start;
			__stkpnl_StackLayout6_Label5.VerticalTextAlignment = TextAlignment.Center;
			__stkpnl_StackLayout6_Label5.TextColor = Color.Black;
			__stkpnl_StackLayout6.Children.Add(__stkpnl_StackLayout6_Label5);
			__stkpnl_AddBenifit2.Children.Add(__stkpnl_StackLayout6);

			StackLayout __stkpnl_StackLayout7 = new StackLayout();
			__stkpnl_StackLayout7.Orientation = StackOrientation.Horizontal;
			__stkpnl_StackLayout7.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout7.VerticalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout7.BackgroundColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1);
			__stkpnl_StackLayout7.Padding = new Thickness(10, 5, 10, 5);
			CustomLabel __stkpnl_StackLayout7_Label6 = new CustomLabel();
			// Uses the same two translation keys as the primary header bar, so both sections
			// always show identical column titles.
			__stkpnl_StackLayout7_Label6.Text = Translate("LblBenifitsLst");
			__stkpnl_StackLayout7_Label6.StyleId = "Medium";
			__stkpnl_StackLayout7_Label6.FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
			__stkpnl_StackLayout7_Label6.FontSize = 22;
			__stkpnl_StackLayout7_Label6.HorizontalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_StackLayout7_Label6.VerticalOptions = LayoutOptions.CenterAndExpand;
			__stkpnl_StackLayout7_Label6.HorizontalTextAlignment = TextAlignment.Start;
			__stkpnl_StackLayout7_Label6.VerticalTextAlignment = TextAlignment.Center;
			__stkpnl_StackLayout7_Label6.TextColor = Color.White;
			__stkpnl_StackLayout7.Children.Add(__stkpnl_StackLayout7_Label6);
			CustomLabel __stkpnl_StackLayout7_Label7 = new CustomLabel();
			__stkpnl_StackLayout7_Label7.Text = Translate("LblBenefit");
			__stkpnl_StackLayout7_Label7.StyleId = "Medium";
			__stkpnl_StackLayout7_Label7.FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
			__stkpnl_StackLayout7_Label7.FontSize = 22;
			__stkpnl_StackLayout7_Label7.HorizontalOptions = LayoutOptions.EndAndExpand;
			__stkpnl_StackLayout7_Label7.VerticalOptions = LayoutOptions.CenterAndExpand;
			__stkpnl_StackLayout7_Label7.HorizontalTextAlignment = TextAlignment.Start;
			__stkpnl_StackLayout7_Label7.VerticalTextAlignment = TextAlignment.Center;
			__stkpnl_StackLayout7_Label7.TextColor = Color.White;
			__stkpnl_StackLayout7.Children.Add(__stkpnl_StackLayout7_Label7);
			__stkpnl_AddBenifit2.Children.Add(__stkpnl_StackLayout7);

			StackLayout __stkpnl_StackLayout8 = new StackLayout();
			__stkpnl_StackLayout8.SetBinding(BindableLayout.ItemsSourceProperty, "MemberPolicy.AdditionalCoverages");
			__stkpnl_StackLayout8.HorizontalOptions = LayoutOptions.FillAndExpand;
			__stkpnl_StackLayout8.VerticalOptions = LayoutOptions.StartAndExpand;
			__stkpnl_StackLayout8.Padding = new Thickness(0d);
			// Each additional coverage item is rendered by CreateAdditionalCoverageItemView, so
			// the two lists can use different row layouts over the same header style.
			BindableLayout.SetItemTemplate(__stkpnl_StackLayout8, new DataTemplate(CreateAdditionalCoverageItemView));
			__stkpnl_AddBenifit2.Children.Add(__stkpnl_StackLayout8);
			__stkpnl_StackLayout2.Children.Add(__stkpnl_AddBenifit2);

			// Children are added in order, so the body always sits below the header row inside the
			// vertical root stack.
			__rootElement.Children.Add(__stkpnl_StackLayout2);
			return __rootElement;
		}
	}
}
