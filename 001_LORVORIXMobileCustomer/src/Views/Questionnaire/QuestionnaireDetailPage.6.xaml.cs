/*
 * Code-behind for a questionnaire detail page that records a satisfied or unsatisfied answer,
 * builds the row template for ranked items, and checks the answer before submitting. The two
 * satisfy handlers write toptionanswer, and CheckQuestionnaire reads it when Submit is pressed;
 * only if the check passes does the page hand off to the shared QuestionnaireViewModel.Instance.
 * Cancel clears the page's view model and the shared instance, then closes the modal page. Tapping
 * a ranking row replaces any open popup with a RankingTicketScorePopup.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Controllers;
using LORVORIX.MobileCustomer.Core;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Entity;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Views.Popup;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionnaireDetailPage : ContentPage
    {
        /// <summary>
        /// Cancel replaces both lists with new empty ones; nothing else on this page writes them.
        /// </summary>
        List<System.Object> Source = null;
        List<System.Object> Source2 = null;
        public QuestionnaireDetailPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Each page instance gets its own QuestionnaireDetailViewModel, built with this page's
            // Navigation so that the view model can push and pop pages.
            BindingContext = new QuestionnaireDetailViewModel(Navigation);

            // Only the "th" language fills the four satisfy and unsatisfy labels from Language
            // resources. For any other value, including an unset one, the labels are blanked, so
            // the buttons show no caption.
            if (CoreSettings.CutomerLanguage=="th")
            {
                satisfy1.Text = Language.satisfy;
                unsatisfy1.Text = Language.unsatisfy;
                satisfy2.Text = Language.satisfy;
                unsatisfy2.Text = Language.unsatisfy;
            }
            else
            {
                satisfy1.Text = "";
                unsatisfy1.Text = "";
                satisfy2.Text = "";
                unsatisfy2.Text = "";
            }

        }

        /// <summary>
        /// Builds each row in code rather than XAML. A four-column grid holds a 10-unit gutter, an
        /// auto-width 30×30 framed order number, a star-width content grid and another 10-unit
        /// gutter. The content grid stacks the image (row 0) over the text (row 1). The bindings
        /// read OrderNumber, HeightImg, Files.Link and TextShow from the row's item.
        /// </summary>
        DataTemplate CreateRankingItemTemplate()
        {
            return new DataTemplate(() =>
            {
                // A new recognizer is created inside the factory, so every realized cell gets its
                // own, and all of them lead to RankingSelected_Tapped.
                var rankingTapped = new TapGestureRecognizer();
                rankingTapped.Tapped += RankingSelected_Tapped;

                var orderNumberLabel = new CustomLabel
                {
                    TextColor = Color.FromRgb(134, 136, 137),
                    StyleId = "Regular",
                    FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                    FontSize = 22,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                orderNumberLabel.SetBinding(Label.TextProperty, "OrderNumber");

                var orderNumberFrame = new Frame
                {
                    HeightRequest = 30,
                    WidthRequest = 30,
                    HorizontalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.Start,
                    HasShadow = false,
                    CornerRadius = 0,
                    BackgroundColor = Color.White,
                    BorderColor = Color.FromRgb(134, 136, 137),
                    Margin = new Thickness(0, 0, 0, 0),
                    Content = orderNumberLabel
                };
                Grid.SetColumn(orderNumberFrame, 1);

                var image = new CachedImage
                {
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 0, 0, 0)
                };
                // The image height comes from the item's HeightImg binding rather than a fixed
                // value, so rows can differ in height. AspectFit keeps the whole picture inside
                // that height.
                image.SetBinding(VisualElement.HeightRequestProperty, "HeightImg");
                image.SetBinding(CachedImage.SourceProperty, "Files.Link");
                Grid.SetRow(image, 0);

                var textLabel = new CustomLabel
                {
                    StyleId = "Medium",
                    FontFamily = "DBHelvethaicaXMedv3.2.ttf#DBHelvethaicaXMedv3.2",
                    FontSize = 26,
                    Margin = new Thickness(10, 0, 0, 10),
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = Color.FromRgb(134, 136, 137),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Start
                };
                textLabel.SetBinding(Label.TextProperty, "TextShow");

                var textStack = new StackLayout();
                textStack.Children.Add(textLabel);
                Grid.SetRow(textStack, 1);

                var contentGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    RowSpacing = 0
                };
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                contentGrid.Children.Add(image);
                contentGrid.Children.Add(textStack);
                Grid.SetColumn(contentGrid, 2);

                var itemGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                Grid.SetColumn(itemGrid, 1);
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
                itemGrid.Children.Add(orderNumberFrame);
                itemGrid.Children.Add(contentGrid);

                var itemStack = new StackLayout
                {
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 5, 0, 0)
                };
                // The tap is attached to the outer stack, so a tap anywhere on the row counts, not
                // only on the image or the number.
                itemStack.GestureRecognizers.Add(rankingTapped);
                itemStack.Children.Add(itemGrid);

                return new ViewCell { View = itemStack };
            });
        }

        void Handle_Clicked(object sender, System.EventArgs e)
        {

         
            
        }

        bool  CheckQuestionnaire()
        {
            // Blocks submit when HeadChoice is non-zero, no satisfaction answer has been chosen
            // (toptionanswer is still 0) and the first group has priority 1. For example, with
            // HeadChoice=3, toptionanswer=0 and Groups[0].priority=1 the check returns false.
            // Groups[0] is read only when the first two conditions hold, because &&
            // short-circuits.
            if (questionnaireViewModel.HeadChoice != 0  && questionnaireViewModel.toptionanswer == 0 && questionnaireViewModel.Groups[0].priority==1)
            {
                // DisplayAlert is not awaited, so the method returns false while the alert is
                // still showing.
                DisplayAlert("","กรุณาทำแบบสอบถามความพึงพอใจในการให้บริการงานขอสนับสนุนเกษตร (CSG Cooperation Request) ก่อนปิดงาน" , "OK");

                return false;

            }
            return true;
        }
        void satisfy1_clicked(object sender, System.EventArgs e)
        {
            // 1 marks satisfied and 2 marks unsatisfied. CheckQuestionnaire treats only 0 as
            // unanswered.
            questionnaireViewModel.toptionanswer = 1;
        }

        void unsatisfy1_clicked(object sender, System.EventArgs e)
        {
            questionnaireViewModel.toptionanswer = 2;
        }

        void CancelSelected_Tapped(System.Object sender, System.EventArgs e)
        {
            Source = new List<System.Object>();
            Source2 = new List<System.Object>();
            // Nothing is reset unless the shared instance still holds a detail view model, so a
            // second cancel after the first does nothing.
            if (QuestionnaireViewModel.Instance.QuestionnaireDetailViewModel != null)
            {
                QuestionnaireViewModel.Instance.SelectQuestionnaire = null;
                QuestionnaireViewModel.Instance.QuestionnaireDetailViewModel = null;
                questionnaireViewModel.Answers = new List<QuestionnaireChoice>();
                questionnaireViewModel.Groups = new List<QuestionnaireGroup>();
                QuestionnaireViewModel.Instance.BackgroundImageSource = "UploadPicBorderBgDefult.png";
                // RadioCSRExpandClicked(0) runs before CSRExpand is set to false, so the expanded
                // section is collapsed through the view model before the flag is cleared.
                if (questionnaireViewModel.CSRExpand) { questionnaireViewModel.RadioCSRExpandClicked(0); questionnaireViewModel.CSRExpand = false; }
                // The modal pop is not awaited, so ResetQuestionnaire and the app background
                // change run while the page is still closing.
                Navigation.PopModalAsync(true);
                QuestionnaireViewModel.Instance.ResetQuestionnaire();
                App.instance.BackgroundImageSource = "BG.jpg";
            }
        }



        /// <summary>
        /// Raised by the per-row recognizer from CreateRankingItemTemplate. Neither sender nor
        /// arguments are read, so every row opens the same kind of popup.
        /// </summary>
        void RankingSelected_Tapped(System.Object sender, System.EventArgs e)
        {

            // The current popup is popped before the ranking popup is pushed, so only one popup
            // stays on the stack. When no popup is open, the pop is skipped.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.PopAsync();
            PopupNavigation.PushAsync(new RankingTicketScorePopup());


        }

        void Handle_Clicked_2(object sender, System.EventArgs e)
        {
           
        }



        void Handle_Loaded(object sender, System.EventArgs e)
        {

        }





        void optionanswer_onClick(System.Object sender, System.EventArgs e)
        {




        }

        void CancelQuestionnaire(System.Object sender, System.EventArgs e)
        {
            // Unlike the cancel tap, which uses PopModalAsync, this handler pops the non-modal
            // navigation stack and resets no state.
            Navigation.PopAsync();

        }

        void SubmitQuestionnaire(System.Object sender, System.EventArgs e)
        {
         
            // When the check fails it has already shown its alert, so submit just stops here.
            if (CheckQuestionnaire() == false) return;

      
            // Submission is delegated to the shared instance rather than this page's
            // BindingContext.
            QuestionnaireViewModel.Instance.DisplaySubmit();
           
            
            

        }

        void Handle_Loaded_1(object sender, System.EventArgs e)
        {
            
        }

        void scrollView_onClick(System.Object sender, System.EventArgs e)
        {

        }
    }
}
