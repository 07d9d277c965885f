/*
 * Code-behind for a questionnaire page that shows one question at a time and advances through them
 * when Continue is tapped. The handler works on shared view-model state: a FlagClick guard, the
 * CurrentIndex position, and two question lists indexed in parallel. Each valid tap hides the
 * current question, shows the next one and moves the index forward. On the last question it
 * submits the answers instead.
 */
namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    #region References
  
    using Acr.UserDialogs;
    using LORVORIX.MobileCustomer.Helper;
    using LORVORIX.MobileCustomer.Helper.Analytics;
    using LORVORIX.MobileCustomer.ViewModel.Questionnaire;
    
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
  
    #endregion

    /// <summary>
    /// Represents the different questionnaire detail.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionnaireDetailPage : ContentPage
    {
     
        #region constructor
        /// <summary>
        ///  Initializes a new instance of the <see cref="QuestionnaireDetailPage" /> class.
        /// </summary>
        public QuestionnaireDetailPage()
        {
            InitializeComponent();
        }
        #endregion

        #region Page event
        /// <summary>
        /// Event handler on continue button clicked event.
        /// </summary>
        /// <param name="sender">the sender object</param>
        /// <param name="e">the event arguments</param>
        private async void OnContinueClicked(object sender, EventArgs e)
        {
            try
            {
                // The work is queued onto the UI thread, so the handler returns before the
                // navigation logic runs.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // FlagClick stops overlapping taps: it is cleared here, and each branch below
                    // sets it back to true.
                    if (questionnaireDetailPageVM.FlagClick == true)
                    {
                        questionnaireDetailPageVM.FlagClick = false;
                        int i = questionnaireDetailPageVM.CurrentIndex;
                        // The page only advances when the current answer's next-button colour is
                        // exactly this hex value. Any other colour just restores the flag.
                        if (questionnaireDetailPageVM.SurveyAnswersCollection.Questions[i].NextBtnBackgroundColor == Color.FromHex("#150F96"))
                        {
                            // With 5 questions and i = 2, question 2 is hidden, question 3 is
                            // shown and CurrentIndex becomes 3. At i = 4 the answers are submitted
                            // instead.
                            if (i < questionnaireDetailPageVM.SurveyCollection.Questions.Count - 1)
                            {
                                questionnaireDetailPageVM.SurveyCollection.Questions[i].ShowQuest = false;
                                questionnaireDetailPageVM.SurveyCollection.Questions[i + 1].ShowQuest = true;
                                // Setting ItemsSource to null before reassigning the same
                                // collection makes the list rebuild its rows, so the ShowQuest
                                // changes appear.
                                SurveyQuestionList.ItemsSource = null;
                                SurveyQuestionList.ItemsSource = questionnaireDetailPageVM.SurveyCollection.Questions;
                                // SurveyAnswersCollection is indexed with the same i as
                                // SurveyCollection, so the two lists must stay the same length and
                                // order.
                                questionnaireDetailPageVM.CheckValidAnswer(questionnaireDetailPageVM.SurveyAnswersCollection.Questions[i + 1]);
                                questionnaireDetailPageVM.CurrentIndex = i + 1;
                            }
                            else if (i == questionnaireDetailPageVM.SurveyCollection.Questions.Count - 1)
                            {
                                try
                                {
                                    // Exceptions from submission are caught here so that FlagClick
                                    // is still restored below.
                                    await questionnaireDetailPageVM.SubmitAnswerApi();
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // The flag is restored after either moving forward or submitting, so
                            // the button responds again.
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
                questionnaireDetailPageVM.FlagClick = true;
            }
        }
        #endregion

    }
}
