/*
 * Builds the view cell for one coverage card: a padded grid whose background follows the bound
 * FillColor, holding a claim row and a remaining-benefit row. Each row pairs a caption label in
 * the left half with a RepeaterView in the right half that shows a bound list of values. Item
 * templates for both repeaters load lazily through separate loader objects. Each loader is handed
 * the chain of enclosing elements built here plus this object's own parentValues and root, so
 * those fields must be set before LoadDataTemplate runs.
 */
namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates {
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    
    
    public partial class LhbTemplate : ContentView {
        
        private sealed partial class blv {
            
            internal sealed partial class bmb {
                
                // Builds the cell with the benefit claim row and the remaining benefit row
                internal object LoadDataTemplate() {
                    var cell = new ViewCell();
                    var cardGrid = new Grid {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(10, 5, 10, 5)
                    };
                    // The binding resolves against the cell's binding context, so each card takes
                    // its background from its own FillColor value.
                    cardGrid.SetBinding(VisualElement.BackgroundColorProperty, "FillColor");
                    // The first auto-height row holds the claim row and the second holds the
                    // remaining row, each sized to its content.
                    cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    
                    var claimRow = new Grid {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.Transparent,
                        Padding = new Thickness(11, 0, 10, 0)
                    };
                    Grid.SetRow(claimRow, 0);
                    // Two star columns split the row width evenly between the caption and its
                    // values.
                    claimRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    claimRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    var claimLabel = CreateBenefitLabel("BenifitClaimText");
                    Grid.SetColumn(claimLabel, 0);
                    claimRow.Children.Add(claimLabel);
                    
                    var claimTemplate = new DataTemplate();
                    var claimValues = new RepeaterView {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    Grid.SetColumn(claimValues, 1);
                    claimValues.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitClaimValueList");
                    // Only the values repeater is hidden when HasBenefitClaim is false, so the
                    // claim caption stays visible. The remaining row differs: the whole row is
                    // bound to its flag.
                    claimValues.SetBinding(VisualElement.IsVisibleProperty, "HasBenefitClaim");
                    var claimLoader = new bmc();
                    // The chain lists the new item template first, then each enclosing element
                    // outward to the cell, then this object's parentValues appended by
                    // WithParents.
                    claimLoader.parentValues = WithParents(claimTemplate, claimValues, claimRow, cardGrid, cell);
                    claimLoader.root = root;
                    ((IDataTemplate)claimTemplate).LoadTemplate = claimLoader.LoadDataTemplate;
                    claimValues.SetValue(RepeaterView.ItemTemplateProperty, claimTemplate);
                    claimRow.Children.Add(claimValues);
                    cardGrid.Children.Add(claimRow);
                    
                    var remainingRow = new Grid {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.Transparent,
                        Padding = new Thickness(10, 0, 10, 0)
                    };
                    Grid.SetRow(remainingRow, 1);
                    // Hiding the whole row hides the caption as well as the values when
                    // HasBenefitRemaining is false.
                    remainingRow.SetBinding(VisualElement.IsVisibleProperty, "HasBenefitRemaining");
                    remainingRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    remainingRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                    // No column is set on this label, so it sits in the grid's default column 0.
                    var remainingLabel = CreateBenefitLabel("BenifitRemainingText");
                    remainingRow.Children.Add(remainingLabel);
                    
                    var remainingTemplate = new DataTemplate();
                    var remainingValues = new RepeaterView {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    Grid.SetColumn(remainingValues, 1);
                    remainingValues.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitRemainingValueList");
                    remainingValues.SetBinding(VisualElement.IsVisibleProperty, "HasBenefitRemaining");
                    var remainingLoader = new bmd();
                    // This chain has the same shape as the claim chain, but its own entries are
                    // the remaining-row elements.
                    remainingLoader.parentValues = WithParents(remainingTemplate, remainingValues, remainingRow, cardGrid, cell);
                    remainingLoader.root = root;
                    ((IDataTemplate)remainingTemplate).LoadTemplate = remainingLoader.LoadDataTemplate;
                    remainingValues.SetValue(RepeaterView.ItemTemplateProperty, remainingTemplate);
                    remainingRow.Children.Add(remainingValues);
                    cardGrid.Children.Add(remainingRow);
                    
                    // The cell is returned as object to match the LoadTemplate delegate that the
                    // enclosing template calls.
                    cell.View = cardGrid;
                    return cell;
                }
                
                /// <summary>
                /// Both captions share every style setting and the BenifitClaimTextColor binding;
                /// only the text path differs.
                /// </summary>
                private static CustomLabel CreateBenefitLabel(string textPath) {
                    var label = new CustomLabel {
                        StyleId = "Medium",
                        FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                        FontSize = 22,
                        HorizontalOptions = LayoutOptions.Start,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        HorizontalTextAlignment = TextAlignment.Start,
                        VerticalTextAlignment = TextAlignment.Start,
                        LineBreakMode = LineBreakMode.WordWrap
                    };
                    label.SetBinding(Label.TextProperty, textPath);
                    label.SetBinding(Label.TextColorProperty, "BenifitClaimTextColor");
                    // The value is set directly rather than bound, so it is true for every card
                    // regardless of the data.
                    label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
                    return label;
                }
                
                /// <summary>
                /// The result puts own first and parentValues after it. For example, five own
                /// values and three parent values give eight slots: indices 0 to 4 hold own in
                /// order and 5 to 7 hold parentValues. parentValues must be set beforehand, since
                /// its Length is read.
                /// </summary>
                private object[] WithParents(params object[] own) {
                    var values = new object[own.Length + parentValues.Length];
                    own.CopyTo(values, 0);
                    parentValues.CopyTo(values, own.Length);
                    return values;
                }
            }
        }
    }
}
