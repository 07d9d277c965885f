/*
 * Shows a swipeable carousel of member cards bound to the view model's PolicyHeaderList, with
 * arrows, tap navigation and a front/back flip for each card. The constructor hands the page to
 * the view model as its ViewProvider and wires the cardsView events. Most of those handlers only
 * act when GlobalSetting.Instance.RequestPermissionFirstTime is false and CheckPermission is true,
 * and the first back press is the step that sets those flags. Once they are set, each card that
 * appears has its benefits rows sized and its screenshot grid captured under its index, and each
 * card that disappears has an event tracked and the file for that index deleted. LoadCardTemplate
 * builds one card layout in code, using small static helpers for arrows, labels, detail rows and
 * category-based visibility.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.CustomControl.CareCardTemplateControl;
using LORVORIX.MobileCustomer.CustomControl.Popup;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Services.ApiManager;
using LORVORIX.MobileCustomer.Utils;
using LORVORIX.MobileCustomer.ViewModels;
using FFImageLoading.Forms;
using Microsoft.AppCenter.Analytics;
using PanCardView.EventArgs;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareCardMainPage : ContentPage
    {
        /// <summary>
        /// Font references put the font file name and the family name on either side of '#'; they
        /// are shared by the card labels below.
        /// </summary>
        private const string PromptBoldFont = "Prompt-Bold.ttf#Prompt-Bold";
        private const string PromptLightFont = "Prompt-Light.ttf#Prompt-Light";

        /// <summary>
        /// Creates the page without a binding context and without any of the carousel or tap wiring
        /// that the other constructor sets up.
        /// </summary>
        public CareCardMainPage()
        {
            InitializeComponent();
        }

        public CareCardMainPage(CareCardMainViewModel viewModel)
        {
            // The view model is assigned before InitializeComponent so that the XAML bindings
            // resolve against it as soon as the page loads. The named elements used below exist
            // only after InitializeComponent has run.
            BindingContext = viewModel;
            InitializeComponent();
            HeaderText.Text = AppLanguage.MemberCardLabel;
            // Lets the view model reach this page instance through its ViewProvider.
            viewModel.ViewProvider = this;
            cardsView.StartYTranslation = 0.3;
            cardsView.EndYTranslation = 0.0;
            cardsView.Opacity = 0.6;
            cardsView.Scale = 0.30;
            cardsView.TranslateCoefficient = 0.3;
            cardsView.Spacing = -1;
            cardsView.Movement = new LinearMovement();
            // Movement is assigned twice, so only the DecayMovement instance remains in effect.
            cardsView.Movement = new DecayMovement();
            cardsView.PanStarted += CardsView_PanStarted;
            // The carousel is bound to the view model's list instance itself, so any later changes
            // made to that list go through this same object.
            cardsView.ItemsSource = viewModel.PolicyHeaderList;
            cardsView.ItemAppeared += CardsView_ItemAppeared;
            cardsView.ItemDisapeared += CardsView_ItemDisapeared;
            cardsView.DoneTransition += CardsView_DoneTransition;
            cardsView.PanEnded += CardsView_PanEnded;
            TermsAndConditionLabel.GestureRecognizers.Add(new TapGestureRecognizer((e) =>
            {
                // Each tap resolves a fresh view model from the container at tap time, not when
                // the page is built.
                NavigationEvents.PushAsync(PageClass.TermAndConditionPage, TinyIoCContainer.Current.Resolve<TermAndConditionsViewModel>());
            }));

            HistoryLabel.GestureRecognizers.Add(new TapGestureRecognizer((e) =>
            {
                NavigationEvents.PushAsync(PageClass.PolicyHistoryPage, TinyIoCContainer.Current.Resolve<PolicyHistoryViewModel>());
            }));

            ExpensesLabel.GestureRecognizers.Add(new TapGestureRecognizer((e) =>
            {
                NavigationEvents.PushAsync(PageClass.ExpensesPage, TinyIoCContainer.Current.Resolve<MedicalExpensesViewModel>());
            }));
        }

        protected override bool OnBackButtonPressed()
        {
            // On the first back press after the flag is raised, the permission flags are switched
            // over so that the capture and tracking handlers below begin to run. A viewer popup is
            // then pushed and false is returned, which leaves the normal back navigation to go
            // ahead.
            if (GlobalSetting.Instance.RequestPermissionFirstTime)
            {
                GlobalSetting.Instance.RequestPermissionFirstTime = false;
                GlobalSetting.Instance.CheckPermission = true;
                PopupNavigation.PushAsync(new CareCardViewerPopupPage(this));
                return false;
            }
            else
            {
                // Every later back press is consumed by returning true. The work runs
                // fire-and-forget on a background task: the refresh command is posted to the main
                // thread, while tryReloadFixedCard runs on the background thread without waiting
                // for that refresh to finish.
                _ = Task.Factory.StartNew(() =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        (BindingContext as CareCardMainViewModel).OnTabRefresh.Execute(this);
                    });
                    tryReloadFixedCard();
                });
                return true;
            }
        }

        private void LeftImg_Tapped(object sender, EventArgs e)
        {
            // Both arrow handlers step the carousel by one card, and this is the same step that a
            // single swipe makes.
            cardsView.MoveToPrevious();
        }

        private void RightImg_Tapped(object sender, EventArgs e)
        {
            cardsView.MoveToNext();
        }

        private async void CardsView_ItemAppeared(object sender, PanCardView.EventArgs.IndexEventArgs e)
        {
            // Runs only after the first-time permission step is done, which is the same condition
            // used by the disappear and transition handlers.
            if (!GlobalSetting.Instance.RequestPermissionFirstTime && GlobalSetting.Instance.CheckPermission)
            {
                // Both FindByName lookups use the null-conditional operator, so a carousel with no
                // current page reaches ScreenCapture with a null grid and does not throw here.
                var repeaterview = cardsView.CurrentPage?.FindByName<RepeaterView>("BenifitsRepeaterView");
                if (repeaterview != null)
                {
                    var benifitlist = ((List<Benifits>)repeaterview.ItemsSource);
                    if (benifitlist != null && benifitlist.Count > 0)
                    {
                        // Each benefits row gets a minimum height equal to the full height of the
                        // repeater, and this is done before the capture so the captured grid uses
                        // the stretched rows.
                        foreach (var view in repeaterview.Children)
                        {
                            if (view is CareCardBenifitsListTemplateControl)
                            {
                                ((CareCardBenifitsListTemplateControl)view).gridBenifits.MinimumHeightRequest
                                    = repeaterview.Height;
                            }
                        }
                    }
                }
                // The capture is filed under the appearing card's index, and the matching
                // DeleteFile call in CardsView_ItemDisapeared removes it when that card leaves the
                // screen.
                await CommonUtils.ScreenCapture(cardsView.CurrentPage?.FindByName<Grid>("gridScreenShot"), e.Index);
            }
        }

        private void CardsView_ItemDisapeared(object sender, IndexEventArgs e)
        {
            try
            {
                if (!GlobalSetting.Instance.RequestPermissionFirstTime && GlobalSetting.Instance.CheckPermission)
                {
                    ((CareCardMainViewModel)this.BindingContext).TrackEventOnTranslateCard(e.Index, "vertical");
                    CommonUtils.DeleteFile(e.Index);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.HandleException(ex);
            }
        }

        private async void Img_Tapped(object sender, EventArgs e)
        {
            try
            {
                // The whole flip runs only on Android, and only after storage-write permission has
                // been granted. On any other platform, or if the permission is refused, the tap
                // does nothing.
                if (Device.RuntimePlatform == Device.Android)
                {
                    var checkpermission = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageWrite>();
                    if (checkpermission != Xamarin.Essentials.PermissionStatus.Granted)
                    {
                        return;
                    }
                    Analytics.TrackEvent("Event", new Dictionary<string, string>() { { "Action", "Care Card flip front-back" } });
                    // The front and back images are toggled separately. If they start out with
                    // opposite visibility, each tap shows exactly one of them.
                    cardsView.CurrentPage.FindByName<CachedImage>("FrontCardImage").IsVisible = !cardsView.CurrentPage.FindByName<CachedImage>("FrontCardImage").IsVisible;
                    cardsView.CurrentPage.FindByName<CachedImage>("BackCardImage").IsVisible = !cardsView.CurrentPage.FindByName<CachedImage>("BackCardImage").IsVisible;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.HandleException(ex);
            }
        }

        private void CardsView_DoneTransition(object sender, DoneTransitionEventArgs e)
        {
            try
            {
                // Tracks only those transitions whose new DisplayIndex is not next to the old one.
                // For example, old 3 to new 4 or to new 2 is skipped, while old 3 to new 0, or 3
                // to 3, is tracked. The first transition has no OldValue and is also skipped.
                if (e.OldValue != null &&
                   e.NewValue.DisplayIndex != e.OldValue.DisplayIndex + 1 &&
                       e.NewValue.DisplayIndex != e.OldValue.DisplayIndex - 1)
                {
                    if (!GlobalSetting.Instance.RequestPermissionFirstTime && GlobalSetting.Instance.CheckPermission)
                    {
                        ((CareCardMainViewModel)this.BindingContext).TrackEventOnTranslateCard((e.NewValue as IndexView).ItemView.Content.BindingContext as PolicyHeader);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.HandleException(ex);
            }
        }

        private object LoadCardTemplate()
        {
            // The root has two rows: an auto-height header that holds the arrows and the policy
            // number, and a star-height body that takes all the remaining space for the card.
            var rootGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                BackgroundColor = Color.Transparent,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            // The five columns (star, 50, auto, 50, star) place the arrows at columns 1 and 3
            // around the policy number at column 2. The two outer star columns split the leftover
            // width equally, which keeps the group centred.
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                BackgroundColor = Color.FromHex("#FF6600"),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 50 },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = 50 },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            headerGrid.Children.Add(CreateArrow("lefImg.png", "LeftImgVisible", LeftImg_Tapped), 1, 0);

            // The font size is chosen first by platform and then by idiom. For example, an iOS
            // phone gets 20 and an Android tablet gets 35.
            var policyNumberLabel = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.FromHex("#150F96"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = Device.RuntimePlatform == Device.iOS
                    ? new OnIdiom<double> { Phone = 20, Tablet = 30 }
                    : new OnIdiom<double> { Phone = 25, Tablet = 35 }
            };
            // The binding path is resolved against the card's own binding context, which is one
            // item from PolicyHeaderList and not the page view model.
            policyNumberLabel.SetBinding(Label.TextProperty, "PolicyNumber");
            policyNumberLabel.SetValue(CustomLabel.FixCenterTextProperty, true);
            headerGrid.Children.Add(policyNumberLabel, 2, 0);

            headerGrid.Children.Add(CreateArrow("RightImg.png", "RightImgVisible", RightImg_Tapped), 3, 0);
            rootGrid.Children.Add(headerGrid, 0, 0);

            // The body is split into two equal rows: an orange top that continues the header
            // colour and a transparent bottom. Because cardGrid spans both rows, the card sits
            // across the edge between the two colours.
            var bodyGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            bodyGrid.Children.Add(new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#FF6600")
            }, 0, 0);
            bodyGrid.Children.Add(new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            }, 0, 1);

            var cardGrid = new Grid
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Margin = new OnIdiom<Thickness> { Phone = new Thickness(25, 0), Tablet = new Thickness(50, 0) }
            };
            // The row span is set before the grid is added at row 0, so the card covers both body
            // rows.
            Grid.SetRowSpan(cardGrid, 2);
            var cardTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            cardTap.Tapped += Img_Tapped;
            // The tap is attached to the whole card grid, so a tap on the details labels flips the
            // card as well as a tap on the image.
            cardGrid.GestureRecognizers.Add(cardTap);

            // The requested size of 1012 by 638 combined with AspectFit keeps that image ratio as
            // the card scales down to the available space.
            var cardImage = new CachedImage
            {
                WidthRequest = 1012,
                HeightRequest = 638,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            cardImage.SetBinding(CachedImage.SourceProperty, "FrontCardShow");
            cardGrid.Children.Add(cardImage);

            // detailsGrid goes into the same cell as cardImage without a row or column, so the
            // text is drawn over the image.
            var detailsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = -3,
                Padding = new Thickness(0),
                Margin = Device.RuntimePlatform == Device.iOS
                    ? new OnIdiom<Thickness> { Phone = new Thickness(25, 0, 20, 10), Tablet = new Thickness(35, 0, 80, 15) }
                    : new OnIdiom<Thickness> { Phone = new Thickness(25, 5, 25, 10), Tablet = new Thickness(35, 5, 80, 15) }
            };
            // Row 0 is given a fixed height (70 on phones, 130 on tablets) and holds no child, so
            // it leaves empty space at the top of the card before the name. The cast resolves the
            // idiom value to a double, which then becomes an absolute GridLength.
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = (double)new OnIdiom<double> { Phone = 70, Tablet = 130 } });
            // Nine auto rows are added, numbered 1 to 9, and each one receives exactly one child
            // below, so the grid ends up with ten rows in total.
            for (var i = 0; i < 9; i++)
            {
                detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            var fullNameLabel = CreateCardLabel(PromptBoldFont, new OnIdiom<double> { Phone = 10, Tablet = 20 });
            fullNameLabel.SetBinding(Label.TextProperty, "MemberFullName");
            fullNameLabel.SetValue(CustomLabel.CardFontNameProperty, true);
            detailsGrid.Children.Add(fullNameLabel, 0, 1);

            var subscriberLabel = CreateCardLabel(PromptBoldFont, new OnIdiom<double> { Phone = 10, Tablet = 18 });
            subscriberLabel.SetBinding(Label.TextProperty, "Subsriber");
            subscriberLabel.Margin = new Thickness(0, 10, 0, 0);
            // The label is shown for Group, LHB, Individual, LIPMI and Other and hidden for BAU.
            // For any other CategoryFlag value no trigger matches, so the label keeps its default
            // visibility.
            AddVisibilityTrigger(subscriberLabel, "Group", true);
            AddVisibilityTrigger(subscriberLabel, "LHB", true);
            AddVisibilityTrigger(subscriberLabel, "Individual", true);
            AddVisibilityTrigger(subscriberLabel, "LIPMI", true);
            AddVisibilityTrigger(subscriberLabel, "BAU", false);
            AddVisibilityTrigger(subscriberLabel, "Other", true);
            detailsGrid.Children.Add(subscriberLabel, 0, 2);

            var firstSpacerLabel = CreateCardLabel(PromptLightFont, new OnIdiom<double> { Phone = 6, Tablet = 15 });
            // The spacer labels hold a single space, so their auto rows take their height from the
            // font size. For example, this one is 6 on phones and 15 on tablets.
            firstSpacerLabel.Text = " ";
            detailsGrid.Children.Add(firstSpacerLabel, 0, 3);

            // Policy number, member number and plan id sit side by side in three auto-width
            // columns that are 10 apart.
            var numbersGrid = CreateDetailRowGrid();
            var policyNoLabel = CreateCardLabel(PromptLightFont, new OnIdiom<double> { Phone = 8, Tablet = 15 });
            policyNoLabel.SetBinding(Label.TextProperty, "PolicyNo");
            numbersGrid.Children.Add(policyNoLabel, 0, 0);

            var memberNoLabel = CreateCardLabel(PromptLightFont, new OnIdiom<double> { Phone = 8, Tablet = 15 });
            memberNoLabel.SetBinding(Label.TextProperty, "MemberNo");
            memberNoLabel.Margin = new Thickness(0);
            memberNoLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            numbersGrid.Children.Add(memberNoLabel, 1, 0);

            var planIdLabel = CreateCardLabel(PromptLightFont, new OnIdiom<double> { Phone = 8, Tablet = 15 });
            planIdLabel.SetBinding(Label.TextProperty, "PlanId");
            planIdLabel.Margin = new Thickness(0);
            planIdLabel.HorizontalOptions = LayoutOptions.EndAndExpand;
            numbersGrid.Children.Add(planIdLabel, 2, 0);
            detailsGrid.Children.Add(numbersGrid, 0, 4);

            var datesGrid = CreateDetailRowGrid();
            datesGrid.Margin = new Thickness(0, 4, 0, 0);
            // The effective date and expiry date share one row. The 4-unit top margin separates
            // them from the numbers row above.
            var effectiveDateLabel = CreateCardLabel(PromptLightFont, new OnIdiom<double> { Phone = 8, Tablet = 13 });
            effectiveDateLabel.SetBinding(Label.TextProperty, "EffectiveDate");
            effectiveDateLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            datesGrid.Children.Add(effectiveDateLabel, 0, 0);

            var expiryDateLabel = CreateCardLabel(PromptLightFont, new OnIdiom<double> { Phone = 8, Tablet = 13 });
            expiryDateLabel.SetBinding(Label.TextProperty, "ExpiryDate");
            expiryDateLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            datesGrid.Children.Add(expiryDateLabel, 1, 0);
            detailsGrid.Children.Add(datesGrid, 0, 5);

            var secondSpacerLabel = CreateCardLabel(PromptLightFont, new OnIdiom<double> { Phone = 6, Tablet = 13 });
            secondSpacerLabel.Text = " ";
            detailsGrid.Children.Add(secondSpacerLabel, 0, 6);

            var benefitsRepeater = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0)
            };
            // Each card repeats its own CardsBenifitList. CardsView_ItemAppeared looks for a
            // repeater named "BenifitsRepeaterView" and casts its ItemsSource to List<Benifits>.
            benefitsRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "CardsBenifitList");
            benefitsRepeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(LoadBenefitTemplate));
            detailsGrid.Children.Add(benefitsRepeater, 0, 7);

            // A plain double is passed as the font size here, and the StyleId set on the next
            // lines replaces the "Bold" set by CreateCardLabel.
            var thirdSpacerLabel = CreateCardLabel(PromptLightFont, 5);
            thirdSpacerLabel.Text = " ";
            thirdSpacerLabel.StyleId = "Light";
            detailsGrid.Children.Add(thirdSpacerLabel, 0, 8);

            // The "Remark " caption takes its natural width, and the repeated remarks fill the
            // remaining width beside it. Both are aligned to the top so that several remark lines
            // start level with the caption.
            var remarkGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                Padding = new Thickness(0, 5, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            var remarkLabel = CreateCardLabel(PromptLightFont, new OnIdiom<double> { Phone = 6, Tablet = 13 });
            remarkLabel.Text = "Remark ";
            remarkLabel.VerticalOptions = LayoutOptions.Start;
            remarkLabel.VerticalTextAlignment = TextAlignment.Start;
            remarkGrid.Children.Add(remarkLabel, 0, 0);

            var remarkRepeater = new RepeaterView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            remarkRepeater.SetBinding(RepeaterView.ItemsSourceProperty, "RemarkList");
            remarkRepeater.SetValue(RepeaterView.ItemTemplateProperty, new DataTemplate(LoadRemarkTemplate));
            remarkGrid.Children.Add(remarkRepeater, 1, 0);
            detailsGrid.Children.Add(remarkGrid, 0, 9);

            // The layers are assembled from the inside out: details into the card, the card into
            // the body, and the body into root row 1 under the header.
            cardGrid.Children.Add(detailsGrid);
            bodyGrid.Children.Add(cardGrid, 0, 0);
            rootGrid.Children.Add(bodyGrid, 0, 1);
            return rootGrid;
        }

        /// <summary>
        /// Builds one arrow cell. The binding path is resolved against the card item, so the item
        /// decides whether the arrow is visible. The tap recognizer is attached to the grid around
        /// the image, so the whole cell area responds and not only the 16-unit image.
        /// </summary>
        private static View CreateArrow(string source, string visibleBindingPath, EventHandler tapped)
        {
            var arrowGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            arrowGrid.SetBinding(VisualElement.IsVisibleProperty, visibleBindingPath);
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            arrowGrid.GestureRecognizers.Add(tap);
            arrowGrid.Children.Add(new Image
            {
                Source = source,
                WidthRequest = 16,
                HeightRequest = new OnIdiom<double> { Phone = 16, Tablet = 20 },
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit
            });
            return arrowGrid;
        }

        /// <summary>
        /// Every card text label shares these defaults: black text, start alignment, "Bold" StyleId
        /// and the CardFont flag. Callers then change the margin, alignment or StyleId as they
        /// need. When an OnIdiom value is passed, it is converted to a double for the current
        /// device idiom at the point of the call.
        /// </summary>
        private static CustomLabel CreateCardLabel(string fontFamily, double fontSize)
        {
            var label = new CustomLabel
            {
                StyleId = "Bold",
                FontFamily = fontFamily,
                FontSize = fontSize,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetValue(CustomLabel.CardFontProperty, true);
            return label;
        }

        /// <summary>
        /// Builds a one-row grid with three auto columns that are 10 apart. The dates row uses only
        /// two of those columns.
        /// </summary>
        private static Grid CreateDetailRowGrid()
        {
            return new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 10,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
        }

        /// <summary>
        /// Adds a DataTrigger that compares the bound CategoryFlag with categoryFlag and applies
        /// the given IsVisible value when they are equal. When no trigger matches, the view keeps
        /// its own IsVisible value. Calling this several times on one view stacks up separate
        /// triggers.
        /// </summary>
        private static void AddVisibilityTrigger(View view, string categoryFlag, bool isVisible)
        {
            var trigger = new DataTrigger(typeof(CustomLabel))
            {
                Binding = new Binding("CategoryFlag"),
                Value = categoryFlag
            };
            trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = isVisible });
            view.Triggers.Add(trigger);
        }
    }
}
