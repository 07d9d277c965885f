/*
 * Builds a page in code that shows one approved claim case. It has a header with a back arrow and
 * a title, a grey summary block with three rows over a status banner, a scrolling list of detail
 * rows and a contact footer. Labels bind by property name to the view model that the Result
 * constructor sets as BindingContext, so they fill once that context is assigned. Both header
 * areas carry a tap bound to BackCommand. The account-number and bank rows and their separators
 * start hidden.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using Image = Xamarin.Forms.Image;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailsCaseNoPage : ContentPage
    {
        /// <summary>
        /// Captions and detail values use the regular face, while titles and summary values use the
        /// medium one.
        /// </summary>
        private const string RegularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";
        private const string MediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";

        private static readonly Color ValueColor = Color.FromHex("#150F96");
        private static readonly Color CaptionColor = Color.FromHex("#4B4E53");
        private static readonly Color SummaryBackgroundColor = Color.FromHex("#F4F4F4");
        private static readonly Color StatusBackgroundColor = Color.FromHex("#7ACB00");
        private static readonly Color SeparatorColor = Color.FromHex("#EFEFEF");

        /// <summary>
        /// Unlike the other controls, these hidden rows and separators are kept as fields and
        /// registered by name, so code outside the build method can reach them.
        /// </summary>
        private BoxView boxBankNo;
        private StackLayout stkBankNo;
        private BoxView boxBankName;
        private StackLayout stkBankName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DetailsCaseNoPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows one approved claim; the grey page's view model carries the same case fields.
        /// </summary>
        public DetailsCaseNoPage(Result _result) : this()
        {
            // The chained parameterless constructor has already built every binding before
            // BindingContext is set here. The title joins the resource label, a space and the case
            // number, so caseNo "A12" gives the label followed by " A12".
            var vm = new DetailsCaseNoGrayPageVM(Navigation);
            BindingContext = vm;
            vm.HeadCaseNo = AppResource.LabelDetailCaseNo + " " + _result.caseNo;
            vm.BatchNo = _result.batchNo;
            vm.CaseNo = _result.caseNo;
            vm.ClaimDate = _result.receivedDate;
            vm.TreatMent = _result.claimType;
            vm.MedicalCare = _result.MedicalCare;
            vm.ClaimAmount = _result.paidAmt;
            vm.DateOfPay = _result.paidDate;
            vm.HowToPay = _result.nameClaimPaidShow;
            vm.AccNo = _result.accountNo;
            vm.AccName = _result.bankName;
        }

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            // Header with back arrow and case title
            var backIcon = new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var backButton = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            backButton.GestureRecognizers.Add(CreateBackTap());
            backButton.Children.Add(backIcon);
            Grid.SetColumn(backButton, 1);

            var titleLabel = CreateLabel("Bold", MediumFont, 24, ValueColor);
            titleLabel.SetBinding(Label.TextProperty, "HeadCaseNo");
            titleLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            titleLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            titleLabel.HorizontalTextAlignment = TextAlignment.Start;
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.SetValue(CustomLabel.FixCenterTextProperty, true);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            titleGrid.GestureRecognizers.Add(CreateBackTap());
            titleGrid.Children.Add(titleLabel);
            Grid.SetColumn(titleGrid, 2);

            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(20) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            headerGrid.Children.Add(backButton);
            headerGrid.Children.Add(titleGrid);
            Grid.SetRow(headerGrid, 0);

            // Summary of the case
            var summaryGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(30, 15),
                BackgroundColor = SummaryBackgroundColor,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(25) },
                    new RowDefinition { Height = new GridLength(25) },
                    new RowDefinition { Height = new GridLength(25) },
                    new RowDefinition { Height = new GridLength(70) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var batchCaption = CreateLabel("Regular", RegularFont, 22, CaptionColor);
            batchCaption.Text = "Batch No.";
            summaryGrid.Children.Add(CreateSummaryRow(batchCaption, "BatchNo"), 0, 0);

            var caseCaption = CreateLabel("Regular", RegularFont, 22, CaptionColor);
            caseCaption.Text = "Case No.";
            summaryGrid.Children.Add(CreateSummaryRow(caseCaption, "CaseNo"), 0, 1);

            var claimDateCaption = CreateLabel("Regular", RegularFont, 22, CaptionColor);
            claimDateCaption.Text = Translate("lbDateClaimRecive");
            summaryGrid.Children.Add(CreateSummaryRow(claimDateCaption, "ClaimDate"), 0, 2);

            var statusLabel = CreateLabel("Bold", MediumFont, 24, ValueColor);
            statusLabel.Text = Translate("LabelStatusApproval");
            statusLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            statusLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            statusLabel.LineBreakMode = LineBreakMode.TailTruncation;
            statusLabel.HorizontalTextAlignment = TextAlignment.Center;
            statusLabel.VerticalTextAlignment = TextAlignment.Center;

            var statusFrame = new Frame
            {
                Padding = new Thickness(0),
                HeightRequest = 40,
                HasShadow = false,
                CornerRadius = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = StatusBackgroundColor,
                Content = statusLabel
            };
            summaryGrid.Children.Add(statusFrame, 0, 3);

            // Claim details
            var detailsStack = new StackLayout
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var treatmentCaption = CreateDetailCaption("txtTreatment");
            treatmentCaption.MinimumWidthRequest = 300;
            var treatmentValue = CreateDetailValue("TreatMent");
            treatmentValue.VerticalTextAlignment = TextAlignment.Center;
            treatmentValue.HorizontalTextAlignment = TextAlignment.End;
            detailsStack.Children.Add(CreateDetailRow(treatmentCaption, treatmentValue));
            detailsStack.Children.Add(CreateSeparator());

            detailsStack.Children.Add(CreateDetailRow(CreateDetailCaption("txtMedicalcare"), CreateDetailValue("MedicalCare")));
            detailsStack.Children.Add(CreateSeparator());

            detailsStack.Children.Add(CreateDetailRow(CreateDetailCaption("txtClaimamount"), CreateDetailValue("ClaimAmount")));
            detailsStack.Children.Add(CreateSeparator());

            detailsStack.Children.Add(CreateDetailRow(CreateDetailCaption("txtDateofpayment"), CreateDetailValue("DateOfPay")));
            detailsStack.Children.Add(CreateSeparator());

            detailsStack.Children.Add(CreateDetailRow(CreateDetailCaption("txtHowToPay"), CreateDetailValue("HowToPay")));

            boxBankNo = CreateSeparator();
            boxBankNo.IsVisible = false;
            detailsStack.Children.Add(boxBankNo);

            stkBankNo = CreateDetailRow(CreateDetailCaption("txtAccountNumber"), CreateDetailValue("AccNo"));
            stkBankNo.IsVisible = false;
            detailsStack.Children.Add(stkBankNo);

            boxBankName = CreateSeparator();
            boxBankName.IsVisible = false;
            detailsStack.Children.Add(boxBankName);

            stkBankName = CreateDetailRow(CreateDetailCaption("txtBank"), CreateDetailValue("AccName"));
            stkBankName.IsVisible = false;
            detailsStack.Children.Add(stkBankName);

            detailsStack.Children.Add(CreateSeparator());

            var detailsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(30, 15),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            detailsGrid.Children.Add(detailsStack, 0, 0);

            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = detailsGrid
            };

            // Contact footer
            var contactCaption = CreateLabel("Regular", RegularFont, 22, CaptionColor);
            contactCaption.Text = Translate("lbContactInformation");

            var contactNumber = CreateLabel("Medium", MediumFont, 22, CaptionColor);
            contactNumber.Text = "1555";

            var footer = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(20, 0, 20, 5),
                Children = { contactCaption, contactNumber }
            };

            var body = new StackLayout
            {
                IsClippedToBounds = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { summaryGrid, scrollView, footer }
            };
            Grid.SetRow(body, 1);

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(50) },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            mainGrid.Children.Add(headerGrid);
            mainGrid.Children.Add(body);

            var root = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Children = { mainGrid }
            };

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            RegisterName(nameScope, "boxBankNo", boxBankNo);
            RegisterName(nameScope, "stkBankNo", stkBankNo);
            RegisterName(nameScope, "boxBankName", boxBankName);
            RegisterName(nameScope, "stkBankName", stkBankName);

            Content = root;
        }

        /// <summary>
        /// Registers the control in the page's name scope. It copies the name into StyleId only
        /// when StyleId is null, so an existing StyleId is kept.
        /// </summary>
        private static void RegisterName(INameScope nameScope, string name, Element element)
        {
            nameScope.RegisterName(name, element);
            if (element.StyleId == null)
            {
                element.StyleId = name;
            }
        }

        private static TapGestureRecognizer CreateBackTap()
        {
            // Each call makes a new recognizer, one for the back arrow and one for the title. Both
            // bind Command to BackCommand on the inherited BindingContext, so either tap runs the
            // same command.
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            return tap;
        }

        private static string Translate(string key)
        {
            // Resolves the key through TranslateExtension, passing no service provider, and casts
            // the result to string.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static CustomLabel CreateLabel(string styleId, string fontFamily, double fontSize, Color textColor)
        {
            return new CustomLabel
            {
                StyleId = styleId,
                FontFamily = fontFamily,
                FontSize = fontSize,
                TextColor = textColor,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
        }

        private static StackLayout CreateSummaryRow(CustomLabel caption, string valuePath)
        {
            var value = CreateLabel("Medium", MediumFont, 22, ValueColor);
            // The value binds by property name and stays empty until a BindingContext supplies
            // that property.
            value.SetBinding(Label.TextProperty, valuePath);

            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = { caption, value }
            };
        }

        private static CustomLabel CreateDetailCaption(string captionKey)
        {
            var caption = CreateLabel("Regular", RegularFont, 22, CaptionColor);
            caption.Text = Translate(captionKey);
            return caption;
        }

        private static CustomLabel CreateDetailValue(string valuePath)
        {
            var value = CreateLabel("Regular", RegularFont, 22, ValueColor);
            value.SetBinding(Label.TextProperty, valuePath);
            // EndAndExpand takes the spare row width, which pushes the value to the right edge
            // opposite its caption.
            value.HorizontalOptions = LayoutOptions.EndAndExpand;
            return value;
        }

        private static StackLayout CreateDetailRow(CustomLabel caption, CustomLabel value)
        {
            // A fixed height of 56 keeps rows even whatever their text. The caller adds the
            // separators between rows.
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 56,
                Children = { caption, value }
            };
        }

        private static BoxView CreateSeparator()
        {
            return new BoxView
            {
                BackgroundColor = SeparatorColor,
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
        }
    }
}
