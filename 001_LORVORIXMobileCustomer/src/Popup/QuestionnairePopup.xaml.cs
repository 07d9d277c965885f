/*
 * Shows one survey question in a popup and records the customer's answer into the view model as
 * they interact with it. The constructor binds a QuestionnairePopupVM and hands it the survey
 * group, and OnAppearing asks the view model to set up its answer set. Each input handler acts
 * only when the question's Flag matches its own constant. It rebuilds or replaces the answer list
 * of SurveyAnswersCollection.Questions[0], then calls CheckValidAnswer on that entry. The choice
 * and ranking handlers also rewrite the images or labels of the repeated option rows by position,
 * so the row order must match OptionComponents.
 */
using Acr.UserDialogs;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Models;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    public partial class QuestionnairePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Shared by every handler. It holds the survey shown (SurveyCollection), the question data
        /// read by the slider and choice handlers (SurveyQuestionData) and the answers being built
        /// (SurveyAnswersCollection).
        /// </summary>
        QuestionnairePopupVM questionnairePopupVM;
        /// <summary>
        /// The view model gets this page's Navigation and becomes the BindingContext before the
        /// survey group is assigned to it.
        /// </summary>
        public QuestionnairePopup(SurveyGroupModel _survey)
        {
            InitializeComponent();
            questionnairePopupVM = new QuestionnairePopupVM(Navigation);
            this.BindingContext = questionnairePopupVM;
            questionnairePopupVM.SurveyCollection = _survey;
            // Only Android tablets get the wide fixed margins (150 left and right, 120 top and
            // bottom). Other platforms and phones keep their existing frame margin.
            if(Device.RuntimePlatform == Device.Android)
            {
                if(Device.Idiom == TargetIdiom.Tablet)
                {
                    GridFramePopup.Margin = new Thickness(150,120,150,120);
                }
            }
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance. The handlers below index
            // SurveyAnswersCollection.Questions[0], so that collection must hold at least one
            // question entry before the user interacts.
            await questionnairePopupVM.SetAnswerSet();
        }
        private async void ImgCross_Tapped(object sender, EventArgs e)
        {
            // Pops the topmost popup with animation.
            await PopupNavigation.Instance.PopAsync(true);
        }
        private async void Continue_Tapped(object sender, EventArgs e)
        {
            // Removes this particular popup page from the popup stack, animated.
            await PopupNavigation.Instance.RemovePageAsync(this,true);
        }
        /// <summary>
        /// Runs on each text change of a CustomEditor. Any exception inside is swallowed, leaving
        /// the answers as they were.
        /// </summary>
        private void TextArea_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The editor's BindingContext is the option it edits. If the cast yields null, the
                // Id access below throws into the empty catch.
                var BindingContextData = (sender as CustomEditor).BindingContext as OptionComponentModel;
                // Single finds the one question that owns an option with that Id. Zero or several
                // matches throw and are swallowed by the catch.
                var QuestionData = questionnairePopupVM.SurveyCollection.Questions.Single(x => x.OptionComponents.Any(y => y.Id == BindingContextData.Id));
                var Index = questionnairePopupVM.SurveyCollection.Questions.IndexOf(QuestionData);
                // Only Flag 144145001 is handled; any other flag leaves the answers untouched.
                switch (QuestionData.Flag)
                {
                    case 144145001:
                        {
                            // Non-blank text becomes the single answer, taking the question's
                            // first option for its Id and Score. Empty or whitespace-only text
                            // clears the answer list instead.
                            if (!string.IsNullOrWhiteSpace(e.NewTextValue))
                            {
                                questionnairePopupVM.SurveyAnswersCollection.Questions[0].QuestionComponentID = QuestionData.QuestionComponent.Id;
                                SurveyGroupAnswerModel SurveyGroupAnswerModelInstance = new SurveyGroupAnswerModel
                                {
                                    Ask = QuestionData.QuestionComponent.Text,
                                    Sequence = 0,
                                    Text = e.NewTextValue,
                                    SurveyCategolyID = questionnairePopupVM.SurveyAnswersCollection.SurveyId,
                                    QuestionComponentID = QuestionData.QuestionComponent.Id,
                                    OptionComponentID = QuestionData.OptionComponents.First().Id,
                                    Score = QuestionData.OptionComponents.First().Score
                                };
                                // Here the answer list holds at most one entry: the first slot is
                                // overwritten if present, otherwise the answer is appended.
                                if (questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers.Any())
                                {
                                    questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers[0] = SurveyGroupAnswerModelInstance;
                                }
                                else
                                {
                                    questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers.Add(SurveyGroupAnswerModelInstance);
                                }
                            }
                            else
                            {
                                // Replaces the list with an empty one, so an emptied editor leaves
                                // no answer recorded.
                                questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers = new List<SurveyGroupAnswerModel>();
                            }
                            // Validity is re-checked on every change, for both the filled and the
                            // cleared case.
                            questionnairePopupVM.CheckValidAnswer(questionnairePopupVM.SurveyAnswersCollection.Questions[0]);
                            break;
                        }
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Updates the stored slider position and score, records the answer and moves the score
        /// label above the slider.
        /// </summary>
        private void ScoreSlider_OnSelectedPositionChanged(object sender, SelectedPositionChangedEventArgs e)
        {
            try
            {
                // The work is queued on the main thread because it changes the label text and
                // animates the label.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The position becomes an offset from the question's minimum. With Min 1 and
                    // position 3, the score is 4.
                    var SlidePosition = (int)e.SelectedPosition;
                    var SlideSender = (sender as RatingSlider);
                    var Data = questionnairePopupVM.SurveyQuestionData;
                    Data.CurrentSlidePosition = SlidePosition;
                    Data.CurrentSlideScore = SlidePosition + Data.Min.Value;
                    switch (Data.Flag)
                    {
                        // Only Flag 144145002 builds an answer. Other flags still store the
                        // position and score above but record nothing.
                        case 144145002:
                            {
                                questionnairePopupVM.SurveyAnswersCollection.Questions[0].QuestionComponentID = Data.QuestionComponent.Id;
                                // Text is the slide score of the first survey question as a
                                // string. OptionComponentID and Score come from the first option,
                                // so every slider position records the same option.
                                SurveyGroupAnswerModel SurveyGroupAnswerModelInstance = new SurveyGroupAnswerModel
                                {
                                    Ask = Data.QuestionComponent.Text,
                                    Sequence = 0,
                                    Text = questionnairePopupVM.SurveyCollection.Questions[0].CurrentSlideScore.ToString(),
                                    SurveyCategolyID = questionnairePopupVM.SurveyAnswersCollection.SurveyId,
                                    QuestionComponentID = Data.QuestionComponent.Id,
                                    OptionComponentID = Data.OptionComponents.First().Id,
                                    Score = Data.OptionComponents.First().Score
                                };
                                if (questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers.Any())
                                {
                                    questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers[0] = SurveyGroupAnswerModelInstance;
                                }
                                else
                                {
                                    questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers.Add(SurveyGroupAnswerModelInstance);
                                }
                                questionnairePopupVM.CheckValidAnswer(questionnairePopupVM.SurveyAnswersCollection.Questions[0]);
                                // This is the x offset of the selected step: the position times
                                // the width of one step. For a slider 300 wide with 10 items,
                                // position 4 gives 4 × 30 = 120.
                                var Pos1 = SlideSender.SelectedPosition * ((SlideSender as VisualElement).Width / SlideSender.NumberOfItems);
                                slideScoreLb.Text = Data.CurrentSlideScore.ToString();
                                double TranslateXValue = 0;
                                double TranslateYValue = 0;
                                // Position 0 pins the label to the left edge. A position at or
                                // past SlideScoreNumberOfItems pins the label's right edge to the
                                // slider's right edge. Anything between sits at Pos1 shifted left
                                // by 2.5% of the slider width: 120 − 7.5 = 112.5 in the example
                                // above. Each move animates over 50 ms.
                                if (SlidePosition == 0)
                                {
                                    slideScoreLb.TranslateTo(0, 0, 50);
                                }
                                else if (SlidePosition >= Data.SlideScoreNumberOfItems)
                                {
                                    TranslateXValue = (SlideSender as View).Width - slideScoreLb.Width;
                                    TranslateYValue = 0;
                                    slideScoreLb.TranslateTo(TranslateXValue , 0, 50);
                                }
                                else
                                {
                                    TranslateXValue = (Pos1) - ((SlideSender as View).Width * 2.5 / 100);
                                    TranslateYValue = 0;
                                    slideScoreLb.TranslateTo(TranslateXValue , 0, 50);
                                }
                                // The last label placement is kept on the question data, beside
                                // the position and score.
                                Data.CurrentSlideTranslateXValue = TranslateXValue;
                                Data.CurrentSlideTranslateYValue = TranslateYValue;
                                break;
                            }
                    }
                });
                
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Handles a tap on a single-choice option row and keeps at most one option selected.
        /// </summary>
        private void SingleChoiceSelected_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Both the question data and the tapped row are read when the queued action
                    // runs, not when the tap happens.
                    var Data = questionnairePopupVM.SurveyQuestionData;
                    var TappedSender = (sender as StackLayout);
                    switch(Data.Flag)
                    {
                        case 144145003:
                            {
                                // The tapped row's BindingContext is the option it shows.
                                var BindingContextData = (sender as StackLayout).BindingContext as OptionComponentModel;
                                questionnairePopupVM.SurveyAnswersCollection.Questions[0].QuestionComponentID = Data.QuestionComponent.Id;
                                // Tapping an already selected option changes nothing in the
                                // answers. Tapping an unselected one selects it and makes it the
                                // sole answer, with its own Id and Score.
                                if(!BindingContextData.SelectedChoice)
                                {
                                    BindingContextData.SelectedChoice = true;
                                    SurveyGroupAnswerModel SurveyGroupAnswerModelInstance = new SurveyGroupAnswerModel
                                    {
                                        Ask = Data.QuestionComponent.Text,
                                        Sequence = 0,
                                        SurveyCategolyID = questionnairePopupVM.SurveyAnswersCollection.SurveyId,
                                        QuestionComponentID = Data.QuestionComponent.Id,
                                        OptionComponentID = BindingContextData.Id,
                                        Score = BindingContextData.Score
                                    };
                                    if (questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers.Any())
                                    {
                                        questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers[0] = SurveyGroupAnswerModelInstance;
                                    }
                                    else
                                    {
                                        questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers.Add(SurveyGroupAnswerModelInstance);
                                    }
                                    questionnairePopupVM.CheckValidAnswer(questionnairePopupVM.SurveyAnswersCollection.Questions[0]);
                                }
                                // Every other option is deselected. The tapped option is
                                // recognised by reference equality.
                                Data.OptionComponents.ToList().ForEach(x =>
                                {
                                    if(x != BindingContextData)
                                    {
                                        x.SetSelectedChoice(false);
                                    }
                                });
                                // Rows of the parent RepeaterView are matched to OptionComponents
                                // by index. Each row's first Grid's first CachedImage gets that
                                // option's SelectedImage. If a row does not have this shape, the
                                // exception is swallowed, and rows after it keep their old image.
                                try
                                {
                                    var Rv = (TappedSender.Parent as RepeaterView);
                                    var i = 0;
                                    foreach (var item in Rv.Children)
                                    {
                                        ((((item as StackLayout).Children.FirstOrDefault() as Grid).Children.FirstOrDefault() as CachedImage).Source) = Data.OptionComponents[i].SelectedImage;
                                        i++;
                                    }
                                }
                                catch
                                {
                                }
                                break;
                            }
                    }

                });

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Handles a tap on a ranking option row, assigning or removing a rank and rebuilding the
        /// ranked answers.
        /// </summary>
        private void RankingSelected_Tapped(object sender,EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var Data = questionnairePopupVM.SurveyQuestionData;
                    var TappedSender = (sender as StackLayout);
                    switch (Data.Flag)
                    {
                        case 144145004:
                            {
                                var BindingContextData = (sender as StackLayout).BindingContext as OptionComponentModel;
                                // c counts the options that already hold a rank, meaning a
                                // Sequence that is neither null nor 0.
                                var c = Data.OptionComponents.Where(x => x.Sequence != null && x.Sequence != 0).Count();
                                // An unranked option gets the smallest rank from 1 upward that no
                                // option uses, but only while c + 1 stays within RankMax. Tapping
                                // a ranked option unranks it by setting Sequence to 0. Example
                                // with RankMax 2 and A=1: tapping C gives c=1, rank 1 is taken, so
                                // C=2. Tapping B next gives c+1=3 > 2, so B stays unranked.
                                // Untapping A frees rank 1, and the next tapped option takes it.
                                if (BindingContextData.Sequence == null || BindingContextData.Sequence == 0)
                                {
                                    for(int i = 1;i <= Data.OptionComponents.Count + 1;i++)
                                    {
                                        if(c + 1 <= Data.QuestionComponent.RankMax.Value)
                                        {
                                            if (!Data.OptionComponents.Any(x => x.Sequence == i))
                                            {
                                                BindingContextData.Sequence = i;
                                                break;
                                            }
                                            Data.Sequence = 0;
                                        }

                                    }
                                }
                                else
                                {
                                   
                                    BindingContextData.Sequence = 0;
                                }
                                // The answer list is rebuilt from scratch. It gets one answer per
                                // ranked option, in OptionComponents order, each carrying its rank
                                // as Sequence.
                                questionnairePopupVM.SurveyAnswersCollection.Questions[0].QuestionComponentID = Data.QuestionComponent.Id;
                                questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers = new List<SurveyGroupAnswerModel>();
                                foreach (var item in Data.OptionComponents.Where(x => x.Sequence != null && x.Sequence != 0))
                                {
                                    SurveyGroupAnswerModel SurveyGroupAnswerModelInstance = new SurveyGroupAnswerModel
                                    {
                                        Ask = Data.QuestionComponent.Text,
                                        Sequence = item.Sequence,
                                        SurveyCategolyID = questionnairePopupVM.SurveyAnswersCollection.SurveyId,
                                        QuestionComponentID = Data.QuestionComponent.Id,
                                        OptionComponentID = item.Id,
                                        Score = item.Score
                                    };
                                    questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers.Add(SurveyGroupAnswerModelInstance);
                                }
                                questionnairePopupVM.CheckValidAnswer(questionnairePopupVM.SurveyAnswersCollection.Questions[0]);
                                // Each row's label is reached through StackLayout, Grid, Frame and
                                // CustomLabel. It shows the OrderNumber of the option at the same
                                // index. A row of another shape throws into the empty catch and
                                // stops the refresh.
                                try
                                {
                                    var Rv = (TappedSender.Parent as RepeaterView);
                                    var i = 0;
                                    foreach (var item in Rv.Children)
                                    {
                                        (((((item as StackLayout).Children.FirstOrDefault() as Grid).Children.FirstOrDefault() as Frame).Children.FirstOrDefault() as CustomLabel)).Text = Data.OptionComponents[i].OrderNumber.ToString();
                                        i++;
                                    }
                                }
                                catch
                                {
                                }
                                break;
                            }
                    }

                });

            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Handles a tap on a multiple-choice option row and rebuilds the answers from every
        /// selected option.
        /// </summary>
        private void MultipleChoiceSelected_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {

                    var Data = questionnairePopupVM.SurveyQuestionData;
                    var TappedSender = (sender as StackLayout);
                    switch (Data.Flag)
                    {
                        case 144145005:
                            {
                                var BindingContextData = (sender as StackLayout).BindingContext as OptionComponentModel;
                                // Each tap toggles only the tapped option, so any number of
                                // options can be selected at once.
                                if (!BindingContextData.SelectedChoice)
                                {
                                    BindingContextData.SelectedChoice = true;
                                }
                                else
                                {
                                    BindingContextData.SelectedChoice = false;
                                }
                                questionnairePopupVM.SurveyAnswersCollection.Questions[0].QuestionComponentID = Data.QuestionComponent.Id;
                                // The answers are rebuilt from all selected options in
                                // OptionComponents order, each with Sequence 0. Deselecting every
                                // option leaves an empty list.
                                questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers = new List<SurveyGroupAnswerModel>();
                                foreach (var item in Data.OptionComponents.Where(x => x.SelectedChoice == true))
                                {
                                    SurveyGroupAnswerModel SurveyGroupAnswerModelInstance = new SurveyGroupAnswerModel
                                    {
                                        Ask = Data.QuestionComponent.Text,
                                        Sequence = 0,
                                        SurveyCategolyID = questionnairePopupVM.SurveyAnswersCollection.SurveyId,
                                        QuestionComponentID = Data.QuestionComponent.Id,
                                        OptionComponentID = item.Id,
                                        Score = item.Score
                                    };
                                    questionnairePopupVM.SurveyAnswersCollection.Questions[0].Answers.Add(SurveyGroupAnswerModelInstance);
                                }
                                questionnairePopupVM.CheckValidAnswer(questionnairePopupVM.SurveyAnswersCollection.Questions[0]);
                                // Index-based image refresh, the same as in the single-choice
                                // handler. Rows must line up with OptionComponents.
                                try
                                {
                                    var Rv = (TappedSender.Parent as RepeaterView);
                                    var i = 0;
                                    foreach (var item in Rv.Children)
                                    {
                                        ((((item as StackLayout).Children.FirstOrDefault() as Grid).Children.FirstOrDefault() as CachedImage).Source) = Data.OptionComponents[i].SelectedImage;
                                        i++;
                                    }
                                }
                                catch
                                {
                                }
                                break;
                            }
                    }

                });

            }
            catch (Exception)
            {

            }
        }
    }
}
