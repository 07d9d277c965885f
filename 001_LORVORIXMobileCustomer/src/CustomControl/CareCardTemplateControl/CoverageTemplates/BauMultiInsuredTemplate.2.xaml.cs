/*
 * Builds the view in code: a main-insured section that is visible only when InsuredType is "1",
 * holding primary and additional coverage lists, plus a co-insured member list.
 */
using LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplateControls;
using LORVORIX.MobileCustomer.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl.CoverageTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BauMultiInsuredTemplate : ContentView
    {
        public BauMultiInsuredTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigns mainCollapseImg and mainCoverage, so these fields are null until this runs.
        /// </summary>
        private void InitializeComponent()
        {
            const string mediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
            Color lineColor = Color.FromRgb(205, 208, 207);
            Color headerColor = Color.FromRgb(21, 15, 150);

            string Translate(string key) =>
                (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);

            CustomLabel CreateLabel(string key, LayoutOptions horizontalOptions, Color textColor)
            {
                return new CustomLabel
                {
                    Text = Translate(key),
                    StyleId = "Medium",
                    FontFamily = mediumFont,
                    FontSize = 22d,
                    HorizontalOptions = horizontalOptions,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = textColor
                };
            }

            StackLayout CreateTitle(string key, LayoutOptions verticalOptions, Color textColor)
            {
                var title = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = verticalOptions,
                    BackgroundColor = Color.Transparent,
                    Padding = new Thickness(5d)
                };
                title.Children.Add(CreateLabel(key, LayoutOptions.StartAndExpand, textColor));
                return title;
            }

            StackLayout CreateBenefitHeader()
            {
                var header = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = headerColor,
                    Padding = new Thickness(10d, 5d, 10d, 5d)
                };
                header.Children.Add(CreateLabel("LblBenifitsLst", LayoutOptions.StartAndExpand, Color.White));
                header.Children.Add(CreateLabel("LblBenefit", LayoutOptions.EndAndExpand, Color.White));
                return header;
            }

            BoxView CreateDivider()
            {
                return new BoxView
                {
                    BackgroundColor = lineColor,
                    HeightRequest = 1d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
            }

            BackgroundColor = Color.White;

            var rootLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Spacing = 10d,
                Padding = new Thickness(10d, 20d)
            };

            var mainInsuredSection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10d, 0d),
                Spacing = 0d,
                IsVisible = false
            };
            var insuredTypeTrigger = new DataTrigger(typeof(StackLayout))
            {
                Binding = new TemplateBinding("BindingContext.CurrentPolicy.InsuredType"),
                Value = "1"
            };
            insuredTypeTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            mainInsuredSection.Triggers.Add(insuredTypeTrigger);

            mainInsuredSection.Children.Add(CreateTitle("labelMainInsured", LayoutOptions.StartAndExpand, Color.DarkSlateGray));
            mainInsuredSection.Children.Add(CreateDivider());

            var mainInsuredRow = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(5d, 5d)
            };
            mainInsuredRow.SetBinding(BindableLayout.ItemsSourceProperty, new TemplateBinding("BindingContext.CurrentPolicy"));
            var mainInsuredTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            mainInsuredTap.Tapped += MainInsured_Tapped;
            mainInsuredRow.GestureRecognizers.Add(mainInsuredTap);
            mainInsuredRow.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            mainInsuredRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40d) });

            var insuredNameLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 22d,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0d),
                TextColor = headerColor,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(insuredNameLabel, 0);
            insuredNameLabel.SetBinding(Label.TextProperty, new TemplateBinding("BindingContext.CurrentPolicy.NameShow"));
            insuredNameLabel.SetValue(CustomLabel.IsCopyToClipBoardProperty, true);
            mainInsuredRow.Children.Add(insuredNameLabel);

            var collapseContainer = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0d, 5d)
            };
            Grid.SetColumn(collapseContainer, 1);
            mainCollapseImg = new Image
            {
                Source = ImageSource.FromFile("dropdown.png"),
                HeightRequest = 20d,
                WidthRequest = 16d,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.Center
            };
            collapseContainer.Children.Add(mainCollapseImg);
            mainInsuredRow.Children.Add(collapseContainer);
            mainInsuredSection.Children.Add(mainInsuredRow);

            mainCoverage = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0d, 5d),
                Spacing = 10d,
                IsVisible = false
            };

            var primarySection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0d)
            };
            primarySection.SetBinding(VisualElement.IsVisibleProperty, new TemplateBinding("BindingContext.CurrentPolicy.HasPrimaryCoverages"));
            primarySection.Children.Add(CreateTitle("labelMainCoverage", LayoutOptions.FillAndExpand, Color.Black));
            primarySection.Children.Add(CreateBenefitHeader());

            var primaryList = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0d),
                Spacing = 0d
            };
            primaryList.SetBinding(BindableLayout.ItemsSourceProperty, new TemplateBinding("BindingContext.CurrentPolicy.PrimaryCoverages"));
            var primaryTemplate = new DataTemplate();
            var primaryLoader = new PrimaryCoverageTemplateLoader
            {
                parentValues = new object[] { primaryTemplate, primaryList, primarySection, mainCoverage, mainInsuredSection, rootLayout, this },
                root = this
            };
            ((IDataTemplate)primaryTemplate).LoadTemplate = primaryLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(primaryList, primaryTemplate);
            primarySection.Children.Add(primaryList);
            mainCoverage.Children.Add(primarySection);

            var additionalSection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0d)
            };
            additionalSection.SetBinding(VisualElement.IsVisibleProperty, new TemplateBinding("BindingContext.CurrentPolicy.HasAdditionalCoverages"));
            additionalSection.Children.Add(CreateTitle("labelAdditionalCoverage", LayoutOptions.FillAndExpand, Color.Black));
            additionalSection.Children.Add(CreateBenefitHeader());

            var additionalList = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0d)
            };
            additionalList.SetBinding(BindableLayout.ItemsSourceProperty, new TemplateBinding("BindingContext.CurrentPolicy.AdditionalCoverages"));
            var additionalTemplate = new DataTemplate();
            var additionalLoader = new AdditionalCoverageTemplateLoader
            {
                parentValues = new object[] { additionalTemplate, additionalList, additionalSection, mainCoverage, mainInsuredSection, rootLayout, this },
                root = this
            };
            ((IDataTemplate)additionalTemplate).LoadTemplate = additionalLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(additionalList, additionalTemplate);
            additionalSection.Children.Add(additionalList);
            mainCoverage.Children.Add(additionalSection);

            mainInsuredSection.Children.Add(mainCoverage);
            rootLayout.Children.Add(mainInsuredSection);

            var coInsuredSection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10d, 0d),
                Spacing = 0d
            };
            coInsuredSection.SetBinding(VisualElement.IsVisibleProperty, new TemplateBinding("BindingContext.HasMemberInquiry"));
            coInsuredSection.Children.Add(CreateTitle("labelCoInsured", LayoutOptions.StartAndExpand, Color.DarkSlateGray));
            coInsuredSection.Children.Add(CreateDivider());

            var memberList = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(0d),
                Spacing = 0d
            };
            memberList.SetBinding(BindableLayout.ItemsSourceProperty, new TemplateBinding("BindingContext.MemberInquiryCollection"));
            var memberTemplate = new DataTemplate();
            var memberLoader = new MemberInquiryTemplateLoader
            {
                parentValues = new object[] { memberTemplate, memberList, coInsuredSection, rootLayout, this },
                root = this
            };
            ((IDataTemplate)memberTemplate).LoadTemplate = memberLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(memberList, memberTemplate);
            coInsuredSection.Children.Add(memberList);
            rootLayout.Children.Add(coInsuredSection);

            Content = rootLayout;
        }
    }
}
