/*
 * Builds the third claim-submission page in code: a header, a step indicator, three account
 * sections, a continue button and a loading overlay, with most actions bound to the binding
 * context.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using FFImageLoading.Forms;
using GalaSoft.MvvmLight.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Claim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimSubmissionPageThree : ContentPage
    {
        /// <summary>
        /// The three body sections start hidden and share row 0 of bodyGrid, so they overlap if
        /// more than one is made visible; SecondGrd is added last so it draws above mainGrid.
        /// </summary>
        private void InitializeComponent()
        {
            string Translate(string key) => (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);

            const string mediumFont = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2";
            const string regularFont = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2";
            var blue = Color.FromRgb(21, 15, 150);
            var orange = Color.FromRgb(255, 102, 0);
            var grey = Color.FromRgb(75, 78, 83);
            var outline = Color.FromRgb(201, 208, 211);

            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = Color.White;

            // Header
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 20 },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(headerGrid, 0);

            var backGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                WidthRequest = 32
            };
            Grid.SetColumn(backGrid, 1);
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            backGrid.GestureRecognizers.Add(backTap);
            backGrid.Children.Add(new Image
            {
                Source = "BackArrow.png",
                HeightRequest = 16,
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            headerGrid.Children.Add(backGrid);

            var titleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(titleGrid, 2);
            var titleTap = new TapGestureRecognizer();
            titleTap.SetBinding(TapGestureRecognizer.CommandProperty, "BackCommand");
            titleGrid.GestureRecognizers.Add(titleTap);
            var titleLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = mediumFont,
                FontSize = 24,
                Text = Translate("LabelOnlineClaim"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = blue,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
            titleGrid.Children.Add(titleLabel);
            headerGrid.Children.Add(titleGrid);

            // Step indicator
            var stepGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                Margin = new Thickness(0, 15, 0, 15),
                BackgroundColor = Color.White,
                HeightRequest = 50
            };
            Grid.SetRow(stepGrid, 1);
            stepGrid.Children.Add(new Image
            {
                Source = "ClaimSubmissionPageThreeCircle.png",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            });

            var stepLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = mediumFont,
                FontSize = 24,
                Text = Translate("Step3"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = orange,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(20, 0)
            };
            Grid.SetRow(stepLabel, 2);

            var receiveLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 24,
                Text = Translate("LabelReceiveClaims"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = blue,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(20, 0)
            };
            Grid.SetRow(receiveLabel, 3);

            // Body
            var bodyGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 10 },
                    new RowDefinition { Height = 145 },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            // Add account section
            GrdAddAccount = new StackLayout
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 0, 20, 0)
            };
            Grid.SetRow(GrdAddAccount, 0);

            var addAccountStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 15,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            addAccountStack.Children.Add(new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 26,
                Text = Translate("LabelSavingAccount"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = grey,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            });
            addAccountStack.Children.Add(new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = regularFont,
                FontSize = 20,
                Text = Translate("LabelPleaseAddAct"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = grey,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            });

            BtnAddAccount = new Frame
            {
                HeightRequest = 50,
                WidthRequest = 110,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(10),
                BackgroundColor = blue,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0f
            };
            var addAccountTap = new TapGestureRecognizer();
            addAccountTap.Tapped += BtnAddAccount_Tapped;
            BtnAddAccount.GestureRecognizers.Add(addAccountTap);
            var addAccountButtonStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 5
            };
            addAccountButtonStack.Children.Add(new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 22,
                Text = Translate("txtButtonAddAcc"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White
            });
            addAccountButtonStack.Children.Add(new Image
            {
                Source = "addaccount.png",
                HeightRequest = 15,
                WidthRequest = 15,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            BtnAddAccount.Content = addAccountButtonStack;
            addAccountStack.Children.Add(BtnAddAccount);

            GrdAddAccount.Children.Add(new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                BackgroundColor = Color.White,
                OutlineColor = outline,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0f,
                Content = addAccountStack
            });

            var addAccountRemark = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 5, 0, 15)
            };
            addAccountRemark.Children.Add(new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 20,
                Text = Translate("labelClaimSubmitRemark"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = grey,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            });
            GrdAddAccount.Children.Add(addAccountRemark);
            bodyGrid.Children.Add(GrdAddAccount);

            // Saved account section
            GrdSavingAccount = new StackLayout
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 0, 20, 0)
            };
            Grid.SetRow(GrdSavingAccount, 0);

            var savingGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = 40 },
                    new RowDefinition()
                }
            };

            var savingHeaderGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(savingHeaderGrid, 0);
            var savingHeaderStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 5
            };

            ImgCheck = new Image
            {
                HeightRequest = 20,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            ImgCheck.SetBinding(Image.SourceProperty, "ImgEllipse");
            var checkImageTap = new TapGestureRecognizer();
            checkImageTap.Tapped += ImgCheck_Tapped;
            ImgCheck.GestureRecognizers.Add(checkImageTap);
            savingHeaderStack.Children.Add(ImgCheck);

            var savingLabel = new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 26,
                Text = Translate("LabelSavingAct"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = grey,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            var checkLabelTap = new TapGestureRecognizer();
            checkLabelTap.Tapped += ImgCheck_Tapped;
            savingLabel.GestureRecognizers.Add(checkLabelTap);
            savingHeaderStack.Children.Add(savingLabel);

            var editView = new ContentView
            {
                HeightRequest = 40,
                WidthRequest = 40,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            var editTap = new TapGestureRecognizer();
            editTap.Tapped += imgEdit_Tapped;
            editView.GestureRecognizers.Add(editTap);
            imgEdit = new Image
            {
                Source = "pencileblue.png",
                WidthRequest = 24,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            editView.Content = imgEdit;
            savingHeaderStack.Children.Add(editView);
            savingHeaderGrid.Children.Add(savingHeaderStack);
            savingGrid.Children.Add(savingHeaderGrid);

            var accountDetailGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            Grid.SetRow(accountDetailGrid, 1);

            var bankAccountCaptionStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bankAccountCaptionStack, 0);
            Grid.SetColumn(bankAccountCaptionStack, 0);
            bankAccountCaptionStack.Children.Add(new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 24,
                Text = Translate("txtBankAccount"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                TextColor = grey,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start
            });
            accountDetailGrid.Children.Add(bankAccountCaptionStack);

            var bankNumberStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bankNumberStack, 0);
            Grid.SetColumn(bankNumberStack, 1);
            txtBankNumber = new CustomLabel
            {
                TextColor = blue,
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 24,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.WordWrap
            };
            txtBankNumber.SetBinding(Label.TextProperty, "BankNumber");
            bankNumberStack.Children.Add(txtBankNumber);
            accountDetailGrid.Children.Add(bankNumberStack);

            var bankCaptionStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bankCaptionStack, 1);
            Grid.SetColumn(bankCaptionStack, 0);
            bankCaptionStack.Children.Add(new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 24,
                Text = Translate("LabelBank"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                TextColor = grey,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start
            });
            accountDetailGrid.Children.Add(bankCaptionStack);

            var bankStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bankStack, 1);
            Grid.SetColumn(bankStack, 1);
            txtBank = new CustomLabel
            {
                TextColor = blue,
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 24,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.WordWrap
            };
            txtBank.SetBinding(Label.TextProperty, "Bank");
            bankStack.Children.Add(txtBank);
            accountDetailGrid.Children.Add(bankStack);
            savingGrid.Children.Add(accountDetailGrid);

            GrdSavingAccount.Children.Add(new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                BackgroundColor = Color.White,
                OutlineColor = outline,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HasShadow = false,
                CornerRadius = 0f,
                Content = savingGrid
            });

            var savingRemark = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 5, 0, 15)
            };
            savingRemark.Children.Add(new CustomLabel
            {
                StyleId = "Medium",
                FontFamily = mediumFont,
                FontSize = 20,
                Text = Translate("labelClaimSubmitRemark"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = grey,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            });
            GrdSavingAccount.Children.Add(savingRemark);
            bodyGrid.Children.Add(GrdSavingAccount);

            // Compensation section
            GrdCpycompensation = new StackLayout
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 0, 20, 0)
            };
            Grid.SetRow(GrdCpycompensation, 0);
            GrdCpycompensation.Children.Add(new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = regularFont,
                FontSize = 24,
                Text = Translate("txtClaimSubDetail1"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = grey,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            });
            GrdCpycompensation.Children.Add(new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = regularFont,
                FontSize = 24,
                Text = Translate("txtClaimSubDetail2"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = grey,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 15)
            });
            GrdCpycompensation.Children.Add(new CustomLabel
            {
                StyleId = "Regular",
                FontFamily = regularFont,
                FontSize = 24,
                Text = Translate("txtClaimSubDetail3"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = blue,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            });
            bodyGrid.Children.Add(GrdCpycompensation);

            // Continue button
            var footerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,
                Padding = new Thickness(0),
                RowDefinitions =
                {
                    new RowDefinition { Height = 70 },
                    new RowDefinition()
                }
            };
            Grid.SetRow(footerGrid, 4);

            var footerSpacerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 20 },
                    new ColumnDefinition(),
                    new ColumnDefinition { Width = 20 }
                }
            };
            Grid.SetRow(footerSpacerGrid, 0);
            footerGrid.Children.Add(footerSpacerGrid);

            var continueGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, 0, 0, 15)
            };

            BtnContinue = new Frame
            {
                HeightRequest = 56,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HasShadow = false,
                CornerRadius = 0f,
                Margin = new Thickness(40, 0, 40, 0)
            };
            BtnContinue.SetBinding(VisualElement.BackgroundColorProperty, "ContinueBtnColor");
            var continueTap = new TapGestureRecognizer();
            continueTap.SetBinding(TapGestureRecognizer.CommandProperty, "ContinueCommand");
            BtnContinue.GestureRecognizers.Add(continueTap);

            var continueStack = new StackLayout
            {
                Spacing = 8,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            var continueLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = mediumFont,
                FontSize = 26,
                Text = Translate("LabelContinue")
            };
            continueLabel.SetBinding(Label.TextColorProperty, "ContinueBtnColorText");
            continueLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
            continueStack.Children.Add(continueLabel);
            var continueArrow = new Image
            {
                HeightRequest = 14,
                WidthRequest = 16
            };
            continueArrow.SetBinding(Image.SourceProperty, "ContinueBtnArrow");
            continueStack.Children.Add(continueArrow);
            BtnContinue.Content = continueStack;
            continueGrid.Children.Add(BtnContinue);
            footerGrid.Children.Add(continueGrid);
            bodyGrid.Children.Add(footerGrid);

            var scrollContent = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            scrollContent.Children.Add(bodyGrid);
            var scrollView = new ScrollView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = scrollContent
            };
            var bodyStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bodyStack, 4);
            bodyStack.Children.Add(scrollView);

            var mainGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 50 },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = 30 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            mainGrid.Children.Add(headerGrid);
            mainGrid.Children.Add(stepGrid);
            mainGrid.Children.Add(stepLabel);
            mainGrid.Children.Add(receiveLabel);
            mainGrid.Children.Add(bodyStack);

            // Loading overlay
            SecondGrd = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            SecondGrd.SetBinding(VisualElement.IsVisibleProperty, "Showloading");
            var loadingImage = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 250,
                WidthRequest = 250,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            loadingImage.SetBinding(CachedImage.SourceProperty, "ImgeShowloading");
            SecondGrd.Children.Add(loadingImage);

            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rootGrid.Children.Add(mainGrid);
            rootGrid.Children.Add(SecondGrd);

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("GrdAddAccount", GrdAddAccount);
            nameScope.RegisterName("BtnAddAccount", BtnAddAccount);
            nameScope.RegisterName("GrdSavingAccount", GrdSavingAccount);
            nameScope.RegisterName("ImgCheck", ImgCheck);
            nameScope.RegisterName("imgEdit", imgEdit);
            nameScope.RegisterName("txtBankNumber", txtBankNumber);
            nameScope.RegisterName("txtBank", txtBank);
            nameScope.RegisterName("GrdCpycompensation", GrdCpycompensation);
            nameScope.RegisterName("BtnContinue", BtnContinue);
            nameScope.RegisterName("SecondGrd", SecondGrd);
            GrdAddAccount.StyleId = "GrdAddAccount";
            BtnAddAccount.StyleId = "BtnAddAccount";
            GrdSavingAccount.StyleId = "GrdSavingAccount";
            ImgCheck.StyleId = "ImgCheck";
            imgEdit.StyleId = "imgEdit";
            GrdCpycompensation.StyleId = "GrdCpycompensation";
            BtnContinue.StyleId = "BtnContinue";
            SecondGrd.StyleId = "SecondGrd";

            Content = rootGrid;
        }
    }
}
