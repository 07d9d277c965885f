/*
 * Builds, in code, the view for one benefit entry inside LhbTemplate, and every piece of data it
 * shows comes from bindings to the entry's inherited binding context, not from values set here. A
 * tappable header shows the benefit type and two arrow images, and taps go to BenefitHead_Tapped.
 * A details grid below the header is shown only while IsItemOpened is true. The details stack a
 * maximum block, a repeater of combined types, a coloured list heading and a repeater of claims,
 * and each repeater's template is built by one of the class's other factory methods. A one-pixel
 * separator closes the item.
 */
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    public partial class LhbTemplate : ContentView
    {
        /// <summary>
        /// Nothing is set on the returned view's BindingContext, so every path below, such as
        /// "BenifitType" or "BenifitsMaximum.FillColor", resolves against whatever context the view
        /// is given or inherits. Each call builds a fresh tree, so one call per displayed item
        /// gives each item its own gestures and bindings.
        /// </summary>
        private View CreateBenefitItem()
        {
            // The three rows are header (Auto), details (Auto) and separator (fixed 1). When
            // detailGrid is hidden, the middle Auto row has no visible content to measure, so the
            // item shrinks to the header plus the separator.
            var itemGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 5, 0, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1) }
                }
            };

            // Header row: benefit type with expand/collapse arrows
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 5, 0, 5),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(40) }
                }
            };
            // The header takes the 40-unit right column for the arrows, and the star column gives
            // the label all of the remaining width.
            Grid.SetRow(headerGrid, 0);
            // The recognizer sits on the whole header grid, so a tap anywhere on the label or
            // arrows raises BenefitHead_Tapped. The handler receives headerGrid as sender, and the
            // item is reached through that sender's binding context.
            var headerTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            headerTap.Tapped += BenefitHead_Tapped;
            headerGrid.GestureRecognizers.Add(headerTap);

            var benefitTypeLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 22,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0),
                TextColor = Color.FromRgb(75, 78, 83),
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(benefitTypeLabel, 0);
            // The path "BenifitType" is spelled as it is on the bound model, and a binding path
            // that does not match a property shows nothing rather than throwing.
            benefitTypeLabel.SetBinding(Label.TextProperty, "BenifitType");
            // Set as a plain value rather than a binding, so every benefit type label gets the
            // copy-to-clipboard behaviour regardless of the item.
            benefitTypeLabel.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
            headerGrid.Children.Add(benefitTypeLabel);

            var arrowGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 5, 0, 5)
            };
            // arrowGrid has no row or column definitions, so both images share its single cell and
            // lie on top of each other.
            Grid.SetColumn(arrowGrid, 1);

            var downImage = new Image
            {
                Source = "dropdown.png",
                HeightRequest = 20,
                WidthRequest = 16,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.Center
            };
            // The two arrows are bound to independent flags, IsDownImgVisible and
            // IsUpImageVisible, so showing exactly one of them depends on the model keeping those
            // flags opposite.
            downImage.SetBinding(VisualElement.IsVisibleProperty, "IsDownImgVisible");
            arrowGrid.Children.Add(downImage);

            var upImage = new Image
            {
                Source = "UpArrow.png",
                HeightRequest = 20,
                WidthRequest = 16,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.Center
            };
            upImage.SetBinding(VisualElement.IsVisibleProperty, "IsUpImageVisible");
            arrowGrid.Children.Add(upImage);

            headerGrid.Children.Add(arrowGrid);
            itemGrid.Children.Add(headerGrid);

            // Details shown while the item is opened
            var detailGrid = new Grid
            {
                RowSpacing = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            // Row 1 of itemGrid, between the header and the separator. The IsItemOpened binding is
            // the only thing that expands or collapses the whole detail area.
            Grid.SetRow(detailGrid, 1);
            detailGrid.SetBinding(VisualElement.IsVisibleProperty, "IsItemOpened");

            // Maximum block in detail row 0; its own first two rows hold the claim line and the
            // remaining line.
            var maximumGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 5, 10, 5),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            Grid.SetRow(maximumGrid, 0);
            // The background colour comes from the model through BenifitsMaximum.FillColor. If
            // BenifitsMaximum is null, this path and the other BenifitsMaximum paths resolve to
            // nothing, and each property keeps its default value.
            maximumGrid.SetBinding(VisualElement.BackgroundColorProperty, "BenifitsMaximum.FillColor");
            // The outer HasBenifitMaximum flag hides the whole block, and the inner
            // HasBenefitClaim and HasBenefitRemaining flags hide each line separately.
            maximumGrid.SetBinding(VisualElement.IsVisibleProperty, "HasBenifitMaximum");

            // The two equal star columns split the row in half, with the text on the left and the
            // values on the right.
            var claimGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(10, 0, 10, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(claimGrid, 0);
            // The same HasBenefitClaim flag is bound again on the value repeater below, so the
            // repeater hides together with its row.
            claimGrid.SetBinding(VisualElement.IsVisibleProperty, "BenifitsMaximum.HasBenefitClaim");

            var claimTextLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 22,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetColumn(claimTextLabel, 0);
            // WordWrap and StartAndExpand let a long claim text grow the row downward instead of
            // being cut off at the half-width column.
            claimTextLabel.SetBinding(Label.TextProperty, "BenifitsMaximum.BenifitClaimText");
            claimGrid.Children.Add(claimTextLabel);

            var claimValueRepeater = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(claimValueRepeater, 1);
            claimValueRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitsMaximum.BenifitClaimValueList");
            claimValueRepeater.SetBinding(VisualElement.IsVisibleProperty, "BenifitsMaximum.HasBenefitClaim");
            // A DataTemplate built from a method becomes a factory: CreateClaimValueItem is
            // invoked whenever the template's content is created, instead of one shared view being
            // reused.
            claimValueRepeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateClaimValueItem));
            claimGrid.Children.Add(claimValueRepeater);

            maximumGrid.Children.Add(claimGrid);

            // Remaining line in maximumGrid row 1, laid out the same way as the claim line above
            // it.
            var remainingGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(10, 0, 10, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(remainingGrid, 1);
            remainingGrid.SetBinding(VisualElement.IsVisibleProperty, "BenifitsMaximum.HasBenefitRemaining");

            var remainingTextLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 22,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                LineBreakMode = LineBreakMode.WordWrap
            };
            // No Grid.SetColumn call here, so the label falls into the default column 0, the same
            // left half the claim text uses.
            remainingTextLabel.SetBinding(Label.TextProperty, "BenifitsMaximum.BenifitRemainingText");
            remainingGrid.Children.Add(remainingTextLabel);

            var remainingValueRepeater = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(remainingValueRepeater, 1);
            remainingValueRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitsMaximum.BenifitRemainingValueList");
            remainingValueRepeater.SetBinding(VisualElement.IsVisibleProperty, "BenifitsMaximum.HasBenefitRemaining");
            // The values are rendered by CreateRemainingValueItem, a separate factory from the one
            // used for claim values.
            remainingValueRepeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateRemainingValueItem));
            remainingGrid.Children.Add(remainingValueRepeater);

            maximumGrid.Children.Add(remainingGrid);
            detailGrid.Children.Add(maximumGrid);

            // Detail row 1 lists the items of BenifitsTypeCombineList, each built by
            // CreateCombinedBenefitItem.
            var combinedRepeater = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, 5, 0, 5)
            };
            Grid.SetRow(combinedRepeater, 1);
            combinedRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitsTypeCombineList");
            combinedRepeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateCombinedBenefitItem));
            detailGrid.Children.Add(combinedRepeater);

            // Coloured heading bar in detail row 2, shown only when HasBenifitHead is true. It has
            // no column definitions, so both labels share one cell and are placed only by their
            // horizontal options.
            var benefitHeadGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgb(21, 15, 150),
                Padding = new Thickness(10, 5, 10, 5)
            };
            Grid.SetRow(benefitHeadGrid, 2);
            benefitHeadGrid.SetBinding(VisualElement.IsVisibleProperty, "HasBenifitHead");

            // The translated text is fetched once through ProvideValue and assigned as a plain
            // string, not bound, so it is fixed when the view is built. The cast to string assumes
            // ProvideValue returns a string.
            var benefitListLabel = new CustomLabel
            {
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "LblBenifitsLst" }).ProvideValue(null),
                StyleId = "Medium",
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 22,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White
            };
            benefitHeadGrid.Children.Add(benefitListLabel);

            // EndAndExpand pushes this label to the right edge of the shared cell, while the list
            // label above uses StartAndExpand to stay on the left.
            var benefitLabel = new CustomLabel
            {
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = "LblBenefit" }).ProvideValue(null),
                StyleId = "Medium",
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 22,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White
            };
            benefitHeadGrid.Children.Add(benefitLabel);

            detailGrid.Children.Add(benefitHeadGrid);

            var claimRepeater = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            // Detail row 3 shows the items of BenifitsClaimList, each built by CreateClaimItem.
            Grid.SetRow(claimRepeater, 3);
            claimRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitsClaimList");
            claimRepeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(CreateClaimItem));
            detailGrid.Children.Add(claimRepeater);

            itemGrid.Children.Add(detailGrid);

            // HeightRequest 1 matches the fixed 1-unit third row of itemGrid, which draws a thin
            // grey line under each item whether it is open or closed.
            var separator = new BoxView
            {
                BackgroundColor = Color.FromRgb(205, 208, 207),
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(separator, 2);
            itemGrid.Children.Add(separator);

            // The caller owns the returned tree, and nothing in this method keeps a reference to
            // it.
            return itemGrid;
        }
    }
}
