/*
 * Builds list cells for a coverage card. Two nested factories each create a ViewCell holding one
 * end-aligned, word-wrapping label whose text binds to the cell's binding context, one to
 * ClaimValue and the other to RemainingValue. Both labels are styled the same, so a style change
 * to one must be repeated in the other to keep them matching. Each factory is parameterless and
 * returns object, the shape a Xamarin.Forms DataTemplate accepts.
 */
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    public partial class LhbTemplate : ContentView
    {
        private sealed partial class OneTimeTips
        {
            internal sealed class TempData
            {
                internal object[] parentValues;
                internal LhbTemplate root;
                public TempData()
                {
                }
                internal object LoadDataTemplate()
                {
                    // StartAndExpand lets the label take spare vertical room in its parent, while
                    // Start text alignment keeps the wrapped lines at the top of that room.
                    CustomLabel okay = new CustomLabel
                    {
                        StyleId = "Medium",
                        FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                        FontSize = 22,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        HorizontalTextAlignment = TextAlignment.End,
                        VerticalTextAlignment = TextAlignment.Start,
                        TextColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1),
                        LineBreakMode = LineBreakMode.WordWrap
                    };
                    // The path is resolved against the BindingContext the cell receives, so each
                    // bound item must expose ClaimValue; a missing property leaves the text unset
                    // rather than throwing.
                    okay.SetBinding(Label.TextProperty, "ClaimValue");
                    // The label is wrapped in a ViewCell because list and table templates must
                    // produce a Cell per item, not a bare View.
                    ViewCell menuViewCell = new ViewCell();
                    menuViewCell.View = okay;
                    return menuViewCell;
                }
            }
            internal sealed class TempData2
            {
                internal object[] parentValues;
                internal LhbTemplate root;
                public TempData2()
                {
                }
                internal object LoadDataTemplate()
                {
                    CustomLabel okay = new CustomLabel
                    {
                        StyleId = "Medium",
                        FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                        FontSize = 22,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        HorizontalTextAlignment = TextAlignment.End,
                        VerticalTextAlignment = TextAlignment.Start,
                        TextColor = new Color(0.08235294371843338, 0.05882352963089943, 0.5882353186607361, 1),
                        LineBreakMode = LineBreakMode.WordWrap
                    };
                    // Same as TempData's label apart from this path, so each item also needs
                    // RemainingValue.
                    okay.SetBinding(Label.TextProperty, "RemainingValue");
                    ViewCell menuViewCell = new ViewCell();
                    menuViewCell.View = okay;
                    return menuViewCell;
                }
            }
            internal sealed partial class TempLifeData
            {
                internal object[] parentValues;
                internal LhbTemplate root;
                public TempLifeData()
                {
                }
            }
        }
    }
}
