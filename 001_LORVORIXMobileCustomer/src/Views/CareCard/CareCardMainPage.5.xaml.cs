/*
 * Builds the page's card view in code after the XAML loads, choosing one of two layouts by whether
 * the view model's xvalue is null. With no xvalue, cards whose count is at most 2 go through a
 * code-built DataTemplate into a careCardCarouselTestPage. That page is stacked under
 * application-number labels and followed by text from clmLable.languageData, a button and an empty
 * spacer. With an xvalue, a slice of the card list starting at that index feeds a PanCardView
 * CardsView inside a PanContainer with two swipe recognizers, followed by fixed English labels and
 * a button. Both paths dim the page with 40% black, wrap a DynamicStackLayout in an AbsoluteLayout
 * inside a white rounded Frame, and place that Frame in the XAML element named cardsFrame.
 */
using LORVORIX.MobileCustomer.DBModel;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Model;
using LORVORIX.MobileCustomer.Repository;
using LORVORIX.MobileCustomer.Service;
using LORVORIX.MobileCustomer.ViewModels;
using FFImageLoading.Transformations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.CareCard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareCardMainPage : ContentPage
    {
            public CareCardMainPage ()
            {
                // The resource set and the "CareCardMainPageID" entry from
                // containerIDs.containerCSIDs go to dynamicLingualLabelDefault together with this
                // page. Its languageData dictionary is read later, but only in the first branch,
                // for the redeem label and button text.
                container csIDS=new container();
                ResourceSet resourceSet = csIDS.cardMainString;
                Helpers.dynamicLingualLabelDefault clmLable = new Helpers.dynamicLingualLabelDefault(resourceSet, containerIDs.containerCSIDs["CareCardMainPageID"], this);
                
                // Everything below reads BindingContext and Content, so it must run after
                // InitializeComponent has built the XAML tree.
                this.InitializeComponent();
                // BindingContext must already be a careCardViewModel here; a different type makes
                // the cast throw InvalidCastException, and null makes the dsiplayData read throw.
                ViewModels.careCardViewModel viewModel = (ViewModels.careCardViewModel)this.BindingContext;
                // The page's root Content must be a StackLayout for this cast; both branches later
                // look up cardsFrame through it and change its background.
                StackLayout stackLayout = (StackLayout)this.Content;
                // cardSuperSet is the view model's full card list; it is read directly in the
                // first branch and sliced with GetRange in the second.
                List<Model.careCardDisplayModel> cardSuperSet = viewModel.dsiplayData;
                // A null xvalue selects the carousel layout built from the whole list; any value
                // selects the paged PanCardView layout that starts at that index.
                if (viewModel.xvalue == null)
                {
                    Templates.DynamicCardViewTemplates DCVT = new Templates.DynamicCardViewTemplates();
                    // Deferred LINQ query keeping cards whose count is 2 or less; it is evaluated
                    // again each time it is enumerated, for example by ToList below and by the
                    // consumers it is passed to.
                    var display2Dots = from y in cardSuperSet where (y.count <= 2) select y;
                    
                        
                          // The factory lambda runs once per rendered item, so each card row gets
                          // its own fresh controls. The row is a 50/50 star grid; each half holds
                          // an inner grid whose star column takes the claim name and whose auto
                          // column takes its value at natural width.
                          DataTemplate accountTemplate = new DataTemplate(() =>
                          {
                              Grid cardDetailBaseGrid = new Grid
                              {
                                  HorizontalOptions = LayoutOptions.FillAndExpand,
                                  VerticalOptions = LayoutOptions.FillAndExpand
                              };

                              cardDetailBaseGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
                              cardDetailBaseGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

                              Grid grid = new Grid
                              {
                                  HorizontalOptions = LayoutOptions.FillAndExpand,
                                  VerticalOptions = LayoutOptions.FillAndExpand,
                                  RowSpacing = 0
                              };
                              // Puts this inner grid in the left half of cardDetailBaseGrid; the
                              // second inner grid goes to column 1 further down.
                              Grid.SetColumn(grid, 0);
                              grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                              grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

                              CustomControl.CustomLabel firstClaimLabel1 = new CustomControl.CustomLabel
                              {
                                  StyleId = "Light",
                                  FontFamily = "Prompt-Light.ttf#Prompt-Light",
                                  FontSize = 7,
                                  CardFont = true,
                                  HorizontalOptions = LayoutOptions.StartAndExpand,
                                  VerticalOptions = LayoutOptions.StartAndExpand,
                                  TextColor = Color.FromRgba(0, 0, 0, 1),
                                  HorizontalTextAlignment = TextAlignment.Start,
                                  VerticalTextAlignment = TextAlignment.Start,
                              };
                              Grid.SetColumn(firstClaimLabel1, 0);
                              // Bindings resolve against each item's BindingContext, so the card
                              // model must expose Claim1, ClaimValue1, Claim2 and ClaimValue2; a
                              // missing name just leaves the label empty.
                              firstClaimLabel1.SetBinding(Label.TextProperty, "Claim1");
                              // Replaces the initializer's FontSize of 7: phones get 6, every
                              // other idiom gets 13. The same override follows each label below.
                              firstClaimLabel1.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;
                              grid.Children.Add(firstClaimLabel1);

                              CustomControl.CustomLabel firstClaimValueLabel1 = new CustomControl.CustomLabel
                              {
                                  StyleId = "Light",
                                  FontFamily = "Prompt-Light.ttf#Prompt-Light",
                                  FontSize = 7,
                                  CardFont = true,
                                  HorizontalOptions = LayoutOptions.End,
                                  VerticalOptions = LayoutOptions.StartAndExpand,
                                  TextColor = Color.FromRgba(0, 0, 0, 1),
                                  HorizontalTextAlignment = TextAlignment.Start,
                                  VerticalTextAlignment = TextAlignment.Start,
                              };
                              // Column 1 is the Auto column, so the value label is as wide as its
                              // text, and LayoutOptions.End pins it to the right edge.
                              Grid.SetColumn(firstClaimValueLabel1, 1);

                              firstClaimValueLabel1.SetBinding(Label.TextProperty, "ClaimValue1");
                              firstClaimValueLabel1.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;
                              grid.Children.Add(firstClaimValueLabel1);

                              cardDetailBaseGrid.Children.Add(grid);

                              Grid secondColumnGrid = new Grid
                              {
                                  HorizontalOptions = LayoutOptions.FillAndExpand,
                                  VerticalOptions = LayoutOptions.FillAndExpand,
                                  RowSpacing = 0
                              };
                              Grid.SetColumn(secondColumnGrid, 1);
                              secondColumnGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                              secondColumnGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });

                              CustomControl.CustomLabel firstClaimLabel2 = new CustomControl.CustomLabel
                              {
                                  StyleId = "Light",
                                  FontFamily = "Prompt-Light.ttf#Prompt-Light",
                                  FontSize = 7,
                                  CardFont = true,
                                  HorizontalOptions = LayoutOptions.StartAndExpand,
                                  VerticalOptions = LayoutOptions.StartAndExpand,
                                  TextColor = Color.FromRgba(0, 0, 0, 1),
                                  HorizontalTextAlignment = TextAlignment.Start,
                                  VerticalTextAlignment = TextAlignment.Start,
                              };
                              Grid.SetColumn(firstClaimLabel2, 0);
                              // The right half repeats the left half's structure, bound to the
                              // second claim pair.
                              firstClaimLabel2.SetBinding(Label.TextProperty, "Claim2");
                              firstClaimLabel2.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;
                              secondColumnGrid.Children.Add(firstClaimLabel2);

                              CustomControl.CustomLabel firstClaimValueLabel2 = new CustomControl.CustomLabel
                              {
                                  StyleId = "Light",
                                  FontFamily = "Prompt-Light.ttf#Prompt-Light",
                                  FontSize = 7,
                                  CardFont = true,
                                  HorizontalOptions = LayoutOptions.End,
                                  VerticalOptions = LayoutOptions.StartAndExpand,
                                  TextColor = Color.FromRgba(0, 0, 0, 1),
                                  HorizontalTextAlignment = TextAlignment.Start,
                                  VerticalTextAlignment = TextAlignment.Start,
                              };
                              Grid.SetColumn(firstClaimValueLabel2, 1);

                              firstClaimValueLabel2.SetBinding(Label.TextProperty, "ClaimValue2");

                              firstClaimValueLabel2.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;
                              secondColumnGrid.Children.Add(firstClaimValueLabel2);
                              cardDetailBaseGrid.Children.Add(secondColumnGrid);

                              // return the complete control as datatemplate
                              StackLayout stackLayout1 = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(0, 3, 0, 0), Spacing = 0 };
                              stackLayout1.Children.Add(cardDetailBaseGrid);
                              // A ViewCell wraps the stack, which adds a 3-unit top margin between
                              // rows, because the template result has to be a Cell.
                              return new ViewCell { View = stackLayout1 };
                          });

                    // DCVT.cardContainer combines the filtered cards with the row template; its
                    // result is the first argument of the carousel page.
                    var cardViewContainer = DCVT.cardContainer(display2Dots, accountTemplate);
                    // The count argument comes from materialising the query with ToList; for 5
                    // cards with counts 1, 3, 2, 2, 4, three match, so 3 is passed.
                    Views.CareCard.careCardCarouselTestPage cc = new Views.CareCard.careCardCarouselTestPage(cardViewContainer, display2Dots, display2Dots.ToList().Count, true, cardSuperSet, null);
                    
                    // Color.FromRgba(0, 0, 0, 0.4) is black at 40% alpha, used to dim the
                    // carousel, the page and the root stack.
                    cc.BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);
                    this.BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);
                    stackLayout.BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);
                    
                    // FindByName looks the name up in the XAML name scope; a Frame registered as
                    // cardsFrame must exist there, because its Content is replaced at the end of
                    // this branch.
                    Frame fieldFrame = (Frame)stackLayout.FindByName("cardsFrame");

                    AbsoluteLayout absoluteLayout = new AbsoluteLayout { };
                    // The 100-unit top margin moves the whole stack down inside the card frame.
                    // Spacing is set again on the next line by idiom: 5 on phones, 25 elsewhere.
                    DynamicStackLayout.DynamicStackLayout dynamicStackLayout = new DynamicStackLayout.DynamicStackLayout { Spacing = 0, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(0, 100, 0, 0) }; ;
                    dynamicStackLayout.Spacing = (Device.Idiom == TargetIdiom.Phone)? 5 : 25;

                    // The white rounded frame clips its content to the corners. Its -20 top margin
                    // pulls it up into the space above it on every idiom.
                    Frame mainFrame = new Frame
                    {
                        CornerRadius = 10,
                        Padding = 5,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        IsClippedToBounds = true,
                        IsEnabled = false,
                        BackgroundColor = Color.White,
                        Margin = new Thickness(0, (Device.Idiom == TargetIdiom.Phone) ? -20 : -20, 0, 0)
                    };

                    Grid mainApplicationGrid = new Grid
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Fill,
                        Padding = 0
                    };
                    // The carousel page is the only child of this grid; the grid becomes the third
                    // row of dynamicStackLayout below.
                    mainApplicationGrid.Children.Add(cc);

                    // This white label sits on the dimmed background above the frame's rows. The
                    // black key/value labels below form the second row.
                    Label ApplicationNumberLabel = new CustomControl.CustomLabel
                    {
                        Text = "Your application number",
                        Margin = new Thickness(15, 0, 0, 0),
                        StyleId = "Light",
                        FontFamily = "Prompt-Light.ttf#Prompt-Light",
                        FontSize = 7,
                        CardFont = false,
                        TextColor = Color.White,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalTextAlignment = TextAlignment.Start,
                        HorizontalTextAlignment = TextAlignment.Start
                    };

                    ApplicationNumberLabel.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;

                    // Wraps the label as a DynamicStackLayout item; both branches use
                    // VerticalStretch 0 and HorizontalStretch 100 for rows that hold content.
                    var dynamicstackLayoutItem3 = new DynamicStackLayout.DynamicStackItem { VerticalStretch = 0, HorizontalStretch = 100, Content = ApplicationNumberLabel };

                    Grid controlsGrid = new Grid { RowSpacing = 0 };
                    controlsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    controlsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });


                    CustomControl.CustomLabel applicationNumberKeyLabel = new CustomControl.CustomLabel
                    {
                        Text = "Your application number",
                        StyleId = "Light",
                        FontFamily = "Prompt-Light.ttf#Prompt-Light",
                        FontSize = 7,
                        CardFont = true,
                        TextColor = Color.FromRgba(0, 0, 0, 1),
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalTextAlignment = TextAlignment.Start,
                        HorizontalTextAlignment = TextAlignment.Start
                    };

                    applicationNumberKeyLabel.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;
                   

                    CustomControl.CustomLabel applicationNumberValueLabel = new CustomControl.CustomLabel
                    {
                        Text = "1234567890",
                        StyleId = "Light",
                        FontFamily = "Prompt-Light.ttf#Prompt-Light",
                        FontSize = 7,
                        CardFont = true,
                        TextColor = Color.FromRgba(0, 0, 0, 1),
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalTextAlignment = TextAlignment.Start,
                        HorizontalTextAlignment = TextAlignment.Start
                    };

                    applicationNumberValueLabel.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;

                    controlsGrid.Children.Add(applicationNumberKeyLabel);
                    controlsGrid.Children.Add(applicationNumberValueLabel);
                    // EndAndExpand and End place the key/value grid at the bottom right of its
                    // row; ColumnSpacing 0 removes the gap between its two columns.
                    controlsGrid.VerticalOptions = LayoutOptions.EndAndExpand;
                    controlsGrid.HorizontalOptions = LayoutOptions.End;
                    controlsGrid.ColumnSpacing = 0;
                    var dynamicstackLayoutItem4 = new DynamicStackLayout.DynamicStackItem { VerticalStretch = 0, HorizontalStretch = 100, Content = controlsGrid };



                    // Row order so far is white label, key/value grid, carousel grid. The redeem
                    // label, the button and a spacer are appended after them further down.
                    dynamicStackLayout.Children.Add(dynamicstackLayoutItem3);
                    dynamicStackLayout.Children.Add(dynamicstackLayoutItem4);
                    dynamicStackLayout.Children.Add(mainApplicationGrid);

                    // Proportional width and height flags with bounds (0, 0, 1, 1) make the stack
                    // fill the whole AbsoluteLayout. X and Y stay absolute at 0.
                    AbsoluteLayout.SetLayoutFlags(dynamicStackLayout, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
                    AbsoluteLayout.SetLayoutBounds(dynamicStackLayout, new Rectangle(0, 0, 1, 1));
                    absoluteLayout.Children.Add(dynamicStackLayout);

                    this.BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);
                    stackLayout.BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);

                    // The label text comes from clmLable.languageData under
                    // "lbl_redeem_information", and the button text under "lbl_btn_use_this_card".
                    // In the other branch the same controls use fixed English strings.
                    Label redeemInfoLabel = new CustomControl.CustomLabel
                    {
                        Text = clmLable.languageData["lbl_redeem_information"],
                        StyleId = "Light",
                        FontFamily = "Prompt-Light.ttf#Prompt-Light",
                        FontSize = 7,
                        CardFont = false,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        TextColor = Color.White,
                        VerticalTextAlignment = TextAlignment.Start,
                        HorizontalTextAlignment = TextAlignment.Start,
                    };
                    redeemInfoLabel.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;


                    Button UseThisCardButton = new Button()
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.Center,
                        TextColor = Color.White,
                        BackgroundColor = (Color)Application.Current.Resources["BrandRedColor"],
                        Text = clmLable.languageData["lbl_btn_use_this_card"],
                        StyleId = "Light",
                        FontFamily = "Prompt-SemiBold.ttf#Prompt-SemiBold",
                        BorderColor = (Color)Application.Current.Resources["BrandRedColor"],
                        BorderRadius = 8,
                        BorderWidth = 0.75,
                        Margin = new Thickness(10, 15, 10, 20)
                    };

                    // FontSizeConverter parses "7" with the invariant culture. The idiom
                    // assignment on the next line sets the size the button finally uses.
                    UseThisCardButton.SetValue(Button.FontSizeProperty,
                    
                            new FontSizeConverter().ConvertFromInvariantString(
                                "7"));
                    UseThisCardButton.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;

                    // Unlike the carousel grid, the redeem label and the button are wrapped in
                    // DynamicStackItem rows here.
                    dynamicStackLayout.Children.Add(new DynamicStackLayout.DynamicStackItem { VerticalStretch = 0, HorizontalStretch = 100, Content = redeemInfoLabel });
                    dynamicStackLayout.Children.Add(new DynamicStackLayout.DynamicStackItem { VerticalStretch = 0, HorizontalStretch = 100, Content = UseThisCardButton });


                    // Inserting at Children.Count appends at the end, so an empty ContentView with
                    // VerticalStretch 30 becomes the last row, below the button.
                    dynamicStackLayout.Children.Insert(dynamicStackLayout.Children.Count, new DynamicStackLayout.DynamicStackItem { VerticalStretch = 30, HorizontalStretch = 100, Content = new ContentView { } });
                    // The nesting is finished inside out: the AbsoluteLayout goes into the white
                    // frame, and that frame replaces whatever cardsFrame held before.
                    mainFrame.Content = absoluteLayout;
                    fieldFrame.Content = mainFrame;
                }
                else
                {
                    // The paged branch applies the same 40% black dimming and looks up the same
                    // cardsFrame. Its stack has an extra 10-unit bottom padding.
                    this.BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);
                    stackLayout.BackgroundColor = Color.FromRgba(0, 0, 0, 0.4);
                    Frame fieldFrame = (Frame)stackLayout.FindByName("cardsFrame");
                    AbsoluteLayout absoluteLayout = new AbsoluteLayout { };
                    DynamicStackLayout.DynamicStackLayout dynamicStackLayout = new DynamicStackLayout.DynamicStackLayout { Spacing = 0, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Padding = new Thickness(0, 0, 0, 10),Margin = new Thickness(0,100,0,0) }; ;
                    // This frame's -50 top margin pulls it higher than the carousel branch's -20.
                    Frame mainFrame1 = new Frame
                    {
                        CornerRadius = 10,
                        Padding = 5,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        IsClippedToBounds = true,
                        IsEnabled = false,
                        BackgroundColor = Color.White,
                        Margin = new Thickness(0, (Device.Idiom == TargetIdiom.Phone) ? -50 : -50, 0, 0)
                    };

                    Grid mainApplicationGrid = new Grid
                    {
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.Fill,
                        Padding = 0
                    };

                    // Integer division and doubling give the largest even number not above the
                    // card count. For 5 cards this is 4, for 4 it is 4, and for 1 or 0 it is 0,
                    // which triggers the fallback.
                    int counter = ((int)(cardSuperSet.Count / 2)) * 2;
                // Falls back to a page of up to 2 that starts at the first card.
                if (counter == 0)
                {
                    counter = Math.Min(2, cardSuperSet.Count);
                    // Writes 0 back into the view model, so the start position changes in shared
                    // state as well as in this page. For 1 card the page is GetRange(0, 1); for 0
                    // cards it is an empty list.
                    viewModel.xvalue = 0;
                }
                // GetRange needs xvalue + counter to be no more than cardSuperSet.Count. Otherwise
                // it throws ArgumentException, so the page is shortened to the cards left after
                // the stored position.
                counter = Math.Min(counter, cardSuperSet.Count - (int)viewModel.xvalue);
                // For example, with 5 cards and xvalue 3, counter starts at 4, becomes Math.Min(4,
                // 5 - 3) = 2, and GetRange(3, 2) takes the cards at indexes 3 and 4. xvalue is
                // assumed to lie between 0 and cardSuperSet.Count.
                List<careCardDisplayModel> listPaged = cardSuperSet.GetRange((int)viewModel.xvalue, counter);
                Templates.DynamicCardViewTemplates DCVT = new Templates.DynamicCardViewTemplates();
                // The same count-of-at-most-2 filter as the carousel branch, now applied only to
                // the page slice.
                var display2Dots = from y in listPaged where (y.count <= 2) select y;

                // The value returned by cardContainerForPan is used as the CardsView ItemTemplate
                // below.
                var cardViewContainer = DCVT.cardContainerForPan(display2Dots);
                // OfType keeps only non-null careCardDisplayModel elements, and ToList takes a
                // snapshot for the PanContainer's BindingContext. The CardsView itself gets the
                // live query as ItemsSource.
                cardContainer ControlBinding = new cardContainer(display2Dots.OfType<careCardDisplayModel>().ToList());
                // The PanContainer holds a single PanCardView CardsView, 150 high on phones and
                // 320 elsewhere, on a light grey background of RGB 239, 239, 244.
                PanContainer panContainer = new PanContainer
                {
                    BindingContext = ControlBinding,
                    Children =
                    {

                        new PanCardView.CardsView
                        {
                            BackgroundColor=Color.FromRgb(239, 239, 244),
                            HorizontalOptions=LayoutOptions.FillAndExpand,
                            VerticalOptions=LayoutOptions.Center,
                            Margin = new Thickness(0, (Device.Idiom == TargetIdiom.Phone) ? 20 : 20, 0, 0),
                            HeightRequest= (Device.Idiom == TargetIdiom.Phone) ? 150 : 320,
                            
                            ItemsSource = display2Dots,
                            ItemTemplate = cardViewContainer
                        }
                    }

                };

                Label ApplicationNumberLabel = new CustomControl.CustomLabel
                {
                    Text = "Your application number",
                    StyleId = "Light",
                    FontFamily = "Prompt-Light.ttf#Prompt-Light",
                    FontSize = 7,
                    CardFont = false,
                    Margin = new Thickness(15, 0, 0, 0),
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                ApplicationNumberLabel.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;




                // Both recognizers sit on the PanContainer; "Left" is passed to discussion and
                // "Right" to discussion1 as the command parameter string.
                panContainer.GestureRecognizers.Add(new SwipeGestureRecognizer { Command = new Command<string>(this.discussion), CommandParameter = "Left" });
                panContainer.GestureRecognizers.Add(new SwipeGestureRecognizer { Command = new Command<string>(this.discussion1), CommandParameter = "Right" });
                // The pan container is the grid's only child, and the grid becomes the second row
                // below the application-number label.
                mainApplicationGrid.Children.Add(panContainer);

                    var dynamicstackLayoutItem3 = new DynamicStackLayout.DynamicStackItem { VerticalStretch = 0, HorizontalStretch = 100, Content = ApplicationNumberLabel };


                    // This label carries a 10/5/10/7 margin, and the button below has no margin,
                    // unlike the carousel branch's 10/15/10/20 button.
                    Label redeemInfoLabel = new CustomControl.CustomLabel
                    {
                        Text = "Redeem Information",
                        StyleId = "Light",
                        FontFamily = "Prompt-Light.ttf#Prompt-Light",
                        FontSize = 7,
                        CardFont = false,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(10,5,10,7),
                        TextColor = Color.White,
                        VerticalTextAlignment = TextAlignment.Start,
                        HorizontalTextAlignment = TextAlignment.Start,
                    };
                redeemInfoLabel.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;

                Button UseThisCardButton = new Button()
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    TextColor = Color.White,
                    BackgroundColor = (Color)Application.Current.Resources["BrandRedColor"],
                    Text = "Use this card",
                    StyleId = "Light",
                    FontFamily = "Prompt-SemiBold.ttf#Prompt-SemiBold",
                    BorderColor = (Color)Application.Current.Resources["BrandRedColor"],
                    BorderRadius = 8,
                    BorderWidth = 0.75,
                };
                // As in the other branch, the parsed size of 7 is replaced by the idiom assignment
                // on the next line.
                UseThisCardButton.SetValue(Button.FontSizeProperty,
                                new FontSizeConverter().ConvertFromInvariantString(
                                    "7"));
                UseThisCardButton.FontSize = (Device.Idiom == TargetIdiom.Phone) ? 6 : 13;

                    // Final order is label item, card grid, redeem label, button. The last two are
                    // added as plain views, with no DynamicStackItem wrapper and no spacer row.
                    dynamicStackLayout.Children.Add(dynamicstackLayoutItem3);
                    dynamicStackLayout.Children.Add(mainApplicationGrid);
                dynamicStackLayout.Children.Add(redeemInfoLabel);
                dynamicStackLayout.Children.Add(UseThisCardButton);
                    // Spacing is a bindable property, so setting it after the children are added
                    // still spaces them: 5 on phones, 25 elsewhere.
                    dynamicStackLayout.Spacing = (Device.Idiom == TargetIdiom.Phone)? 5 : 25;





                    // Same full-size proportional placement as in the carousel branch.
                    AbsoluteLayout.SetLayoutFlags(dynamicStackLayout, AbsoluteLayoutFlags.WidthProportional | AbsoluteLayoutFlags.HeightProportional);
                    AbsoluteLayout.SetLayoutBounds(dynamicStackLayout, new Rectangle(0, 0, 1, 1));
                    absoluteLayout.Children.Add(dynamicStackLayout);

                    // The paged layout replaces cardsFrame's content in the same inside-out order
                    // as the other branch.
                    mainFrame1.Content = absoluteLayout;
                    fieldFrame.Content = mainFrame1;
                }
            }
            /// <summary>
            /// Command target of the swipe recognizer whose CommandParameter is "Left"; that string
            /// arrives in i.
            /// </summary>
            void discussion(string i)
            {
            }
            /// <summary>
            /// Command target of the swipe recognizer whose CommandParameter is "Right"; that
            /// string arrives in i.
            /// </summary>
            void discussion1(string i)
            {
            }
    }
}
