/*
 * A Xamarin.Forms view for a card that lists insured people and their benefits. The constructor
 * keeps a footer's width matched to the popup list. It also lets a tap on the select-insured area
 * flip an arrow icon and toggle IsExpanded. Static helpers build data templates: value cells bound
 * to ClaimValue or RemainingValue, and a benefits template that repeats claim rows from
 * BenifitsClaimList using a row factory supplied by the caller.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauMultiInsuredTemplate : ContentView
    {
        public BauMultiInsuredTemplate()
        {
            // This must run first: it creates the named XAML elements used below, which are null
            // until then.
            InitializeComponent();

            InsuredListPopupView.SizeChanged += (s, e) =>
            {
                // The footer is kept 16 units narrower than the popup, so a width of 300 gives
                // 284. Before layout, Width is -1, giving -17, which fails the check and leaves
                // the footer unchanged.
                var value = InsuredListPopupView.Width - 16;
                if (value > -1)
                {
                    InsuredListViewFooterLayout.WidthRequest = value;
                }
            };

            var selectInsuredTap = new TapGestureRecognizer();
            selectInsuredTap.Tapped += (s, e) =>
            {
                // Any rotation other than 270 becomes 270, so an icon at 0 goes to 270, then 90,
                // then 270 again on later taps.
                SelectInsuredIcon.Rotation = SelectInsuredIcon.Rotation == 270 ? 90 : 270;
                IsExpanded = !IsExpanded;
            };
            SelectInsuredView.GestureRecognizers.Add(selectInsuredTap);
        }

        /// <summary>
        /// Sets the visibility.
        /// </summary>
        /// <param name="layout">Layout.</param>
        /// <param name="isVisible">If set to <c>true</c> is visible.</param>
        private void SetVisibility(View layout, bool isVisible)
        {
            layout.IsVisible = isVisible;
        }

        /// <summary>
        /// Applies the same icon rotation and IsExpanded toggle as the constructor's tap
        /// recognizer, in event-handler form.
        /// </summary>
        private void SelectInsuredView_Tapped(object sender, EventArgs e)
        {
            SelectInsuredIcon.Rotation = SelectInsuredIcon.Rotation == 270 ? 90 : 270;
            IsExpanded = !IsExpanded;
        }

        private void Retry_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Template showing the claimed value of a benefit.
        /// </summary>
        private static DataTemplate CreateClaimValueTemplate()
        {
            // The factory runs each time the template is realized, so every row gets its own new
            // cell.
            return new DataTemplate(() => CreateValueCell("ClaimValue"));
        }

        /// <summary>
        /// Template showing the remaining value of a benefit.
        /// </summary>
        private static DataTemplate CreateRemainingValueTemplate()
        {
            return new DataTemplate(() => CreateValueCell("RemainingValue"));
        }

        /// <summary>
        /// Builds a right-aligned, wrapping label whose text binds to the given path on the cell's
        /// BindingContext, with the clipboard-copy flag turned on.
        /// </summary>
        private static ViewCell CreateValueCell(string bindingPath)
        {
            var label = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                FontSize = 22,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("#150F96"),
                LineBreakMode = LineBreakMode.WordWrap
            };
            label.SetBinding(Label.TextProperty, bindingPath);
            label.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);

            return new ViewCell { View = label };
        }

        /// <summary>
        /// Template listing the claims of the benefits.
        /// </summary>
        /// <param name="loadItem">Creates the content of each claim row.</param>
        private static DataTemplate CreateBenefitsClaimTemplate(Func<object> loadItem)
        {
            // Each realization builds a fresh tree: a root stack holding a claim stack, which
            // holds a repeater.
            return new DataTemplate(() =>
            {
                var claimRepeater = new RepeaterView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent
                };
                Grid.SetRow(claimRepeater, 0);
                // The path resolves against each benefit item's BindingContext. Each claim in that
                // list is then drawn by a new template wrapping loadItem.
                claimRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "BenifitsClaimList");
                claimRepeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(loadItem));

                var claimLayout = new StackLayout
                {
                    IsVisible = true,
                    Spacing = 10,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(claimLayout, 0);
                claimLayout.Children.Add(claimRepeater);

                var rootLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                rootLayout.Children.Add(claimLayout);

                return rootLayout;
            });
        }
    }
}
