/*
 * Code-behind for a survey screen that shows one question at a time and turns the user's input
 * into answer records. The view model keeps two collections that are matched by index:
 * SurveyCollection holds the questions and their option state, and SurveyAnswersCollection holds
 * what will be submitted. Each input handler acts only when the current question's Flag matches
 * its own value. It updates the option state, refreshes the affected row controls by walking the
 * visual tree, and rewrites that question's Answers. Each then calls CheckValidAnswer so that the
 * Next handler, which reads CheckValid, knows whether the user may move on or submit. Previous and
 * Next switch the visible question with ShowQuest, rebind the list, and move CurrentIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionnaireDetailPage : ContentPage
    {
        /// <summary>
        /// The one view model for this page, created in each constructor and used as the
        /// BindingContext; every handler reads and writes the survey state through it.
        /// </summary>
        QuestionnaireDetailPageVM questionnaireDetailPageVM;
        /// <summary>
        /// Builds the page without a survey, so SurveyCollection is left as the view model sets it
        /// by default.
        /// </summary>
        public QuestionnaireDetailPage()
        {
            InitializeComponent();
            questionnaireDetailPageVM = new QuestionnaireDetailPageVM(Navigation);
            BindingContext = questionnaireDetailPageVM;
            // Keeps the page content inside the iOS safe area insets.
            On<iOS>().SetUseSafeArea(true);
        }
        /// <summary>
        /// Builds the page for the given survey group, which is stored in SurveyCollection after
        /// the view model is bound, so bindings see it through the view model.
        /// </summary>
        public QuestionnaireDetailPage(SurveyGroupModel _survey)
        {
            InitializeComponent();
            questionnaireDetailPageVM = new QuestionnaireDetailPageVM(Navigation);
            BindingContext = questionnaireDetailPageVM;
            On<iOS>().SetUseSafeArea(true);
            questionnaireDetailPageVM.SurveyCollection = _survey;
        }

        /// <summary>
        /// Each time the page appears, it rebuilds the answer set and then computes validity and
        /// progress for it.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // SetAnswerSet is awaited first because the next two calls read
            // SurveyAnswersCollection. The first question is checked because it is the one shown
            // at the start.
            await questionnaireDetailPageVM.SetAnswerSet();
            questionnaireDetailPageVM.CheckValidAnswer(questionnaireDetailPageVM.SurveyAnswersCollection.Questions.First());
            questionnaireDetailPageVM.CalPercent();
        }

        /// <summary>
        /// Handles free-text input. Unlike the other handlers, it finds its question from the
        /// edited option's Id rather than from CurrentIndex.
        /// </summary>
        void TextArea_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The editor's BindingContext is the OptionComponentModel of the row, and its Id
                // is used to find the owning question.
                var optionComponentModel = (sender as CustomEditor).BindingContext as OptionComponentModel;
                // Single throws if no question, or more than one, owns an option with this Id. The
                // empty catch below then drops the edit without a trace.
                var currentQuestion = questionnaireDetailPageVM.SurveyCollection.Questions.Single(x => x.OptionComponents.Any(y => y.Id == optionComponentModel.Id));
                // The index into SurveyCollection is reused for SurveyAnswersCollection, which
                // relies on the two lists being kept in the same order.
                var posision = questionnaireDetailPageVM.SurveyCollection.Questions.IndexOf(currentQuestion);
                // Only questions with this Flag value are recorded here; other flags pass through
                // without change.
                if (currentQuestion.Flag == 144145001)
                {
                    // Text that is empty or only whitespace goes to the else branch and clears the
                    // answer, so the question counts as unanswered again.
                    if (!string.IsNullOrWhiteSpace(e.NewTextValue))
                    {
                        questionnaireDetailPageVM.SurveyAnswersCollection.Questions[posision].QuestionComponentID = currentQuestion.QuestionComponent.Id;
                        // A text question holds one answer, tied to its first option's Id and
                        // Score, with the typed text as its content.
                        var surveyItem = new SurveyGroupAnswerModel
                        {
                            Ask = currentQuestion.QuestionComponent.Text,
                            Sequence = 0,
                            Text = e.NewTextValue,
                            SurveyCategolyID = questionnaireDetailPageVM.SurveyAnswersCollection.SurveyId,
                            QuestionComponentID = currentQuestion.QuestionComponent.Id,
                            OptionComponentID = currentQuestion.OptionComponents.First().Id,
                            Score = currentQuestion.OptionComponents.First().Score
                        };
                        // The answer replaces the first slot if there is one, so each keystroke
                        // overwrites the answer instead of adding another.
                        if (questionnaireDetailPageVM.SurveyAnswersCollection.Questions[posision].Answers.Any())
                        {
                            questionnaireDetailPageVM.SurveyAnswersCollection.Questions[posision].Answers[0] = surveyItem;
                        }
                        else
                        {
                            questionnaireDetailPageVM.SurveyAnswersCollection.Questions[posision].Answers.Add(surveyItem);
                        }
                    }
                    else
                    {
                        // Assigning a new empty list clears any earlier answer, so
                        // CheckValidAnswer then sees no answers.
                        questionnaireDetailPageVM.SurveyAnswersCollection.Questions[posision].Answers = new List<SurveyGroupAnswerModel>();
                    }

                    // Validity is recomputed after every edit so that the Next handler's
                    // CheckValid test reflects the current text.
                    questionnaireDetailPageVM.CheckValidAnswer(questionnaireDetailPageVM.SurveyAnswersCollection.Questions[posision]);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles a move on the rating slider for the current question.
        /// </summary>
        void ScoreSlider_OnSelectedPositionChanged(object sender, SelectedPositionChangedEventArgs e)
        {
            try
            {
                // The work is posted to the main thread, so exceptions thrown inside the lambda
                // are not caught by the outer try.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // SelectedPosition is zero-based, and the score shifts it by the question's
                    // Min. For example, with Min 1, position 3 gives a score of 4.
                    var sliderSelectedindex = (int)e.SelectedPosition;
                    var s = sender as RatingSlider;
                    var currentPosition = questionnaireDetailPageVM.CurrentIndex;
                    var currentQuestion = questionnaireDetailPageVM.SurveyCollection.Questions[currentPosition];
                    currentQuestion.CurrentSlidePosition = sliderSelectedindex;
                    currentQuestion.CurrentSlideScore = sliderSelectedindex + currentQuestion.Min.Value;

                    // Only questions with this Flag value move the score label and record an
                    // answer.
                    if (currentQuestion.Flag == 144145002)
                    {
                        try
                        {
                            // Gives the left edge of the selected step. For example, a width of
                            // 200 with 10 items and position 4 gives 4 × (200 / 10) = 80.
                            var NewTranslateXValue = s.SelectedPosition * (s.Width / s.NumberOfItems);
                            // Expects the slider's grandparent to be a Grid whose second child is
                            // a StackLayout with the score CustomLabel first. Any other layout
                            // throws, and the inner catch skips only the label movement.
                            var lab = (((s.Parent.Parent as Grid).Children.ToArray()[1] as StackLayout).Children.First()) as CustomLabel;
                            lab.Text = currentQuestion.CurrentSlideScore.ToString();
                            double translateX = 0;
                            double translateY = 0;
                            // At position 0, the label goes back to the left edge.
                            if (sliderSelectedindex == 0)
                            {
                                lab.TranslateTo(0, 0, 50);
                            }
                            else if (sliderSelectedindex >= currentQuestion.SlideScoreNumberOfItems)
                            {
                                // At or past the last step, the label is aligned to the right edge
                                // by subtracting its own width, so it stays inside the slider.
                                translateX = (s.Width - lab.Width);
                                translateY = 0;
                                lab.TranslateTo(translateX, 0, 50);
                            }
                            else
                            {
                                // Between the ends, the label is pulled left by 2.5% of the width.
                                // With the numbers above, 80 − 5 = 75.
                                translateX = NewTranslateXValue - (s.Width * 2.5 / 100);
                                translateY = 0;
                                lab.TranslateTo(translateX, 0, 50);
                            }
                            // The offsets are stored on the question so the label can be placed
                            // again when the question is shown later.
                            currentQuestion.CurrentSlideTranslateXValue = translateX;
                            currentQuestion.CurrentSlideTranslateYValue = translateY;
                        }
                        catch
                        {
                        }
                        // The answer is recorded even if the label code failed, because it is
                        // outside the inner try.
                        questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].QuestionComponentID = currentQuestion.QuestionComponent.Id;

                        // The slider answer stores the computed score as text, with the first
                        // option's Id and Score.
                        var surveyItem = new SurveyGroupAnswerModel
                        {
                            Ask = currentQuestion.QuestionComponent.Text,
                            Sequence = 0,
                            Text = questionnaireDetailPageVM.SurveyCollection.Questions[currentPosition].CurrentSlideScore.ToString(),
                            SurveyCategolyID = questionnaireDetailPageVM.SurveyAnswersCollection.SurveyId,
                            QuestionComponentID = currentQuestion.QuestionComponent.Id,
                            OptionComponentID = currentQuestion.OptionComponents.First().Id,
                            Score = currentQuestion.OptionComponents.First().Score
                        };
                        // As with text answers, a single answer is kept and replaced in place.
                        if (questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers.Any())
                        {
                            questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers[0] = surveyItem;
                        }
                        else
                        {
                            questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers.Add(surveyItem);
                        }

                        questionnaireDetailPageVM.CheckValidAnswer(questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition]);
                    }
                });
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Handles a tap on an option of a single-choice question.
        /// </summary>
        void SingleChoiceSelected_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var currentPosition = questionnaireDetailPageVM.CurrentIndex;
                    var currentQuestion = questionnaireDetailPageVM.SurveyCollection.Questions[currentPosition];
                    var s = (sender as StackLayout);



                    // Only questions with this Flag value take part, so a tap on any other kind of
                    // question does nothing.
                    if (currentQuestion.Flag == 144145003)
                    {
                        // The tapped row's BindingContext is the option that was chosen.
                        var bind = (sender as StackLayout).BindingContext as OptionComponentModel;

                        questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].QuestionComponentID = currentQuestion.QuestionComponent.Id;

                        // Tapping an already selected option keeps it selected, so a single-choice
                        // answer cannot be cleared by tapping it again.
                        if (!bind.SelectedChoice) bind.SelectedChoice = true;
                        // Every other option is cleared through SetSelectedChoice(false), which
                        // leaves exactly one option selected.
                        currentQuestion.OptionComponents.ToList().ForEach(x =>
                        {
                            if (x != bind)
                            {
                                x.SetSelectedChoice(false);
                            }
                        });
                        // Sets each row's image from OptionComponents[j]. This assumes the
                        // repeater's children are in the same order as the options; a layout
                        // mismatch skips the refresh but still records the answer.
                        try
                        {
                            var repearLayout = s.Parent as RepeaterView;
                            int j = 0;
                            foreach (View iv in repearLayout.Children)
                            {
                                (((((iv as StackLayout).Children.FirstOrDefault()) as Grid).Children.FirstOrDefault()) as FFImageLoading.Forms.CachedImage).Source = currentQuestion.OptionComponents[j].SelectedImage;
                                j++;
                            };
                        }
                        catch
                        {
                        }


                        // A single answer for the chosen option, with that option's Id and Score.
                        // No Text is set.
                        var surveyItem = new SurveyGroupAnswerModel
                        {
                            Ask = currentQuestion.QuestionComponent.Text,
                            Sequence = 0,
                            SurveyCategolyID = questionnaireDetailPageVM.SurveyAnswersCollection.SurveyId,
                            QuestionComponentID = currentQuestion.QuestionComponent.Id,
                            OptionComponentID = bind.Id,
                            Score = bind.Score
                        };
                        // This replaces any earlier choice in the first slot, so switching options
                        // never leaves two answers behind.
                        if (questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers.Any())
                        {
                            questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers[0] = surveyItem;
                        }
                        else
                        {
                            questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers.Add(surveyItem);
                        }
                        questionnaireDetailPageVM.CheckValidAnswer(questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition]);
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles a tap on an option of a ranking question. Tapping an unranked option gives it
        /// the lowest free rank, and tapping a ranked option removes its rank.
        /// </summary>
        void RankingSelected_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var currentPosition = questionnaireDetailPageVM.CurrentIndex;
                    var currentQuestion = questionnaireDetailPageVM.SurveyCollection.Questions[currentPosition];

                    var s = (sender as StackLayout);
                    // Only questions with this Flag value are ranked here.
                    if (currentQuestion.Flag == 144145004)
                    {
                        var bind = (sender as StackLayout).BindingContext as OptionComponentModel;
                        // Counts how many options already have a rank; a Sequence of null or 0
                        // means the option is unranked.
                        var MaxCount = currentQuestion.OptionComponents.Where(x => x.Sequence != null && x.Sequence != 0).Count();
                        // An unranked option gets a rank, and a ranked one is reset to 0 in the
                        // else branch.
                        if (!bind.Sequence.HasValue || bind.Sequence == 0)
                        {
                            // Looks for the lowest rank not yet in use, as long as fewer than
                            // RankMax options are ranked. For example, with ranks {1, 0, 2} and
                            // RankMax 3, tapping the unranked option skips 1 and 2 and assigns 3.
                            // If RankMax ranks are already used, nothing is assigned.
                            for (int i = 1; i <= currentQuestion.OptionComponents.Count()+1; i++)
                            {
                                if (MaxCount < currentQuestion.QuestionComponent.RankMax.Value)
                                {
                                    if (!currentQuestion.OptionComponents.Any(x => x.Sequence == i))
                                    {
                                        bind.Sequence = i;
                                        break;
                                    }
                                    currentQuestion.Sequence = 0;
                                }
                            }
                        }
                        else
                        {
                            // Removing a rank can leave a gap, such as {1, 0, 3}; the next tap
                            // fills the gap, because the search starts again from 1.
                            bind.Sequence = 0;
                        }

                        // Writes each option's OrderNumber into its row's label, assuming the rows
                        // and options are in the same order. A layout mismatch is ignored and the
                        // answers are still rebuilt.
                        try
                        {
                            var repearLayout = s.Parent as RepeaterView;
                            var j = 0;
                            foreach (View iv in repearLayout.Children)
                            {
                                (((((((iv as StackLayout).Children.FirstOrDefault()) as Grid).Children.FirstOrDefault()) as Frame).Children.FirstOrDefault()) as CustomLabel).Text = currentQuestion.OptionComponents[j].OrderNumber.ToString();
                                j++;
                            }
                        }
                        catch { }

                        questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].QuestionComponentID = currentQuestion.QuestionComponent.Id;
                        // The ranking answers are rebuilt from scratch on every tap, so removed
                        // ranks leave no stale records.
                        questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers = new List<SurveyGroupAnswerModel>();

                        // One answer is made for each ranked option and carries its Sequence as
                        // the rank. Options are taken in list order, not rank order.
                        foreach (var Item in currentQuestion.OptionComponents.Where(x => x.Sequence != null && x.Sequence != 0))
                        {
                            var surveyItem = new SurveyGroupAnswerModel
                            {
                                Ask = currentQuestion.QuestionComponent.Text,
                                Sequence = Item.Sequence,
                                SurveyCategolyID = questionnaireDetailPageVM.SurveyAnswersCollection.SurveyId,
                                QuestionComponentID = currentQuestion.QuestionComponent.Id,
                                OptionComponentID = Item.Id,
                                Score = Item.Score
                            };
                            questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers.Add(surveyItem);
                        }

                        questionnaireDetailPageVM.CheckValidAnswer(questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition]);

                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles a tap on an option of a multiple-choice question, which toggles that option on
        /// or off.
        /// </summary>
        void MultipleChoiceSelected_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var currentPosition = questionnaireDetailPageVM.CurrentIndex;
                    var currentQuestion = questionnaireDetailPageVM.SurveyCollection.Questions[currentPosition];
                    var s = (sender as StackLayout);

                    // Only questions with this Flag value are toggled here.
                    if (currentQuestion.Flag == 144145005)
                    {
                        var bind = (sender as StackLayout).BindingContext as OptionComponentModel;

                        // Each tap reverses the option's selection, so a second tap removes it.
                        if (!bind.SelectedChoice) bind.SelectedChoice = true;
                        else bind.SelectedChoice = false;
                        // Refreshes each row's image from the option at the same index, as in the
                        // single-choice handler.
                        try
                        {
                            var repearLayout = s.Parent as RepeaterView;
                            int j = 0;
                            foreach (View iv in repearLayout.Children)
                            {
                                (((((iv as StackLayout).Children.FirstOrDefault()) as Grid).Children.FirstOrDefault()) as FFImageLoading.Forms.CachedImage).Source = currentQuestion.OptionComponents[j].SelectedImage;
                                j++;
                            };
                        }
                        catch
                        {
                        }

                        questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].QuestionComponentID = currentQuestion.QuestionComponent.Id;
                        // The answer list is rebuilt from every selected option after each tap. If
                        // nothing is selected, the list is left empty and CheckValidAnswer sees no
                        // answer.
                        questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers = new List<SurveyGroupAnswerModel>();

                        foreach (var Item in currentQuestion.OptionComponents.Where(x => x.SelectedChoice))
                        {
                            var surveyItem = new SurveyGroupAnswerModel
                            {
                                Ask = currentQuestion.QuestionComponent.Text,
                                Sequence = 0,
                                SurveyCategolyID = questionnaireDetailPageVM.SurveyAnswersCollection.SurveyId,
                                QuestionComponentID = currentQuestion.QuestionComponent.Id,
                                OptionComponentID = Item.Id,
                                Score = Item.Score
                            };
                            questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition].Answers.Add(surveyItem);
                        }

                        questionnaireDetailPageVM.CheckValidAnswer(questionnaireDetailPageVM.SurveyAnswersCollection.Questions[currentPosition]);

                    }
                });
            }
            catch (Exception)
            {
            }
   

        }

        /// <summary>
        /// Moves back one question. FlagClick acts as a busy flag, so a tap that arrives while a
        /// move is in progress is ignored.
        /// </summary>
        void PreviousGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // FlagClick is cleared here and set again on every path, so a later tap can
                    // run.
                    if (questionnaireDetailPageVM.FlagClick)
                    {
                        questionnaireDetailPageVM.FlagClick = false;
                        var item = questionnaireDetailPageVM.CurrentIndex;
                        // On the first question there is nowhere to go back to, so only the flag
                        // is restored.
                        if (item > 0)
                        {
                            questionnaireDetailPageVM.SurveyCollection.Questions[item].ShowQuest = false;
                            questionnaireDetailPageVM.SurveyCollection.Questions[item - 1].ShowQuest = true;
                            // Setting ItemsSource to null and back makes the list rebuild, so the
                            // ShowQuest changes take effect.
                            SurveyQuestionList.ItemsSource = null;
                            SurveyQuestionList.ItemsSource = questionnaireDetailPageVM.SurveyCollection.Questions;
                            // Validity is computed for the question being shown before
                            // CurrentIndex moves to it, so Next will check that question.
                            questionnaireDetailPageVM.CheckValidAnswer(questionnaireDetailPageVM.SurveyAnswersCollection.Questions[item - 1]);
                            questionnaireDetailPageVM.CurrentIndex = item - 1;
                            questionnaireDetailPageVM.FlagClick = true;
                        }
                        else
                        {
                            questionnaireDetailPageVM.FlagClick = true;
                        }

                    }
                });
            }
            catch (Exception)
            {
                // This catch covers only exceptions thrown before the work is posted to the main
                // thread.
                questionnaireDetailPageVM.FlagClick = true;
            }
     
        }

        /// <summary>
        /// Moves forward one question, or asks for confirmation and submits on the last one. It
        /// does not use the FlagClick guard.
        /// </summary>
        async void NextGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                var item = questionnaireDetailPageVM.CurrentIndex;
                // Moving forward, or submitting on the last question, needs a valid answer to the
                // current question. Otherwise only the alert is shown.
                if (questionnaireDetailPageVM.SurveyAnswersCollection.Questions[questionnaireDetailPageVM.CurrentIndex].CheckValid)
                {
                    // The last question's index is Count − 1; at that index the else branch asks
                    // to submit instead of moving.
                    if (item < questionnaireDetailPageVM.SurveyCollection.Questions.Count - 1)
                    {
                        questionnaireDetailPageVM.SurveyCollection.Questions[item].ShowQuest = false;
                        questionnaireDetailPageVM.SurveyCollection.Questions[item + 1].ShowQuest = true;
                        // As in Previous, the list is rebound to show the new ShowQuest values,
                        // and validity is checked before CurrentIndex is moved.
                        SurveyQuestionList.ItemsSource = null;
                        SurveyQuestionList.ItemsSource = questionnaireDetailPageVM.SurveyCollection.Questions;
                        var vvv = questionnaireDetailPageVM.SurveyAnswersCollection.Questions[item + 1];
                        questionnaireDetailPageVM.CheckValidAnswer(vvv);
                        questionnaireDetailPageVM.CurrentIndex = item + 1;
                    }
                    else
                    {
                        // Submission happens only if the user confirms; Cancel leaves the page on
                        // the last question.
                        var confirm = await questionnaireDetailPageVM.UserDialog.ConfirmAsync("Thank you for the questionnaire prepared for you, please confirm to submit?", "Remind", "Yes", "Cancel");
                        if (confirm)
                        {
                            // Submits the answers; on success the score page shows the result.
                            await questionnaireDetailPageVM.SubmitAnswerApi();
                        }
                    }
                }
                else
                {
                    // Reached when the current question's CheckValid is false, as set by the last
                    // CheckValidAnswer call for it.
                    await questionnaireDetailPageVM.UserDialog.AlertAsync("Please answer this question first!", "Remind", "ok");
                }
            }
            catch (Exception)
            {
                // Resets FlagClick after a failure, matching the Previous handler.
                questionnaireDetailPageVM.FlagClick = true;
            }
        }
    }
}
