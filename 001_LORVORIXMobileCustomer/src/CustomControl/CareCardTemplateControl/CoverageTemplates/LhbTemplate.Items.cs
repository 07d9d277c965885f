/*
 * Builds in code the item views for one benefit group's lists: each Create...Item method is a
 * factory handed to a DataTemplate, so it runs once per list item and binds against that item's
 * properties. ItemLabel makes every text cell, either a left-aligned black caption or a
 * right-aligned blue value, and ItemRow pairs a caption with a nested list of values in a second
 * column. The combined-benefit and claim boxes each stack three such rows and take their
 * background from the item's FillColor.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    /// <summary>
    /// The rows inside one benefit group, as the group coverage template lays them out: a value
    /// line, a combined-benefit box, and a claim box with its values.
    /// </summary>
    public partial class LhbTemplate : ContentView
    {
        private const string ItemFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        /// <summary>
        /// When value is true the text is right-aligned in dark blue at the end of its cell; when
        /// false it is left-aligned in black at the start. Paths resolve against the bound item, so
        /// they must match that item's property names exactly as written.
        /// </summary>
        private static CustomLabel ItemLabel(string path, bool value)
        {
            var label = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = ItemFont,
                FontSize = 22,
                HorizontalOptions = value ? LayoutOptions.End : LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = value ? TextAlignment.End : TextAlignment.Start,
                TextColor = value ? Color.FromHex("#150F96") : Color.Black,
                LineBreakMode = LineBreakMode.WordWrap,
                IsCopyToClipBoard = true
            };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        private static Grid ItemRow(int row, string textPath, string listPath, string visiblePath, DataTemplate valueTemplate)
        {
            // Two ColumnDefinition entries with no width are equal star columns, so the caption
            // and its value list each get half the row.
            var grid = new Grid { Padding = new Thickness(10, 0, 10, 0), ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition() } };
            Grid.SetRow(grid, row);
            // A null visiblePath leaves the row always visible; otherwise the row shows only while
            // the bound value is true.
            if (visiblePath != null)
                grid.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            grid.Children.Add(ItemLabel(textPath, false));
            var values = new RepeaterView { ItemTemplate = valueTemplate };
            Grid.SetColumn(values, 1);
            values.SetBinding(RepeaterView.ItemsSourceProperty, listPath);
            grid.Children.Add(values);
            return grid;
        }

        /// <summary>
        /// These return object to fit DataTemplate's factory signature; claim values and remaining
        /// values differ only in the property they bind.
        /// </summary>
        private object CreateClaimValueItem() => ItemLabel("ClaimValue", true);

        private object CreateRemainingValueItem() => ItemLabel("RemainingValue", true);

        private object CreateCombinedBenefitItem()
        {
            var box = new Grid { Padding = new Thickness(10, 5, 10, 5), RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } } };
            box.SetBinding(VisualElement.BackgroundColorProperty, "FillColor");
            // The header label gets no row, so it sits in row 0 above the limit row 1 and the
            // remaining row 2.
            box.Children.Add(ItemLabel("BenifitTypeCombineText", false));
            box.Children.Add(ItemRow(1, "BenifitTypeClaimCombineLimitText", "BenifitTypeClaimValueLimitList", null, new DataTemplate(CreateClaimValueItem)));
            box.Children.Add(ItemRow(2, "BenifitTypeClaimCombineRemainingText", "BenifitTypeClaimValueRemainingList", null, new DataTemplate(CreateClaimValueItem)));
            return box;
        }

        private object CreateClaimItem()
        {
            var box = new Grid { Padding = new Thickness(10, 5, 10, 5), RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } } };
            box.SetBinding(VisualElement.BackgroundColorProperty, "FillColor");
            box.Children.Add(ItemRow(0, "BenifitClaimText", "BenifitClaimValueList", "HasBenefitClaim", new DataTemplate(CreateClaimValueItem)));
            box.Children.Add(ItemRow(1, "BenifitRemainingText", "BenifitRemainingValueList", "HasBenefitRemaining", new DataTemplate(CreateRemainingValueItem)));
            // The include label sits in row 2 and is hidden while HasInclude is false.
            var include = ItemLabel("BenifitIncludeInText", false);
            Grid.SetRow(include, 2);
            include.SetBinding(VisualElement.IsVisibleProperty, "HasInclude");
            box.Children.Add(include);
            return box;
        }
    }
}
