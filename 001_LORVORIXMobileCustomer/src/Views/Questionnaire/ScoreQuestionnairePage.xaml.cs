/*
 * Shows the result of a scored questionnaire. The constructor loads the view model with the
 * submitted answers, the score bands and the balance. Each time the page appears, the answer
 * scores are totalled and matched to a band. That band sets the title, the extra-content flag and
 * the selected score, which the tap handler later passes to the extra page.
 */
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.ViewModels;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScoreQuestionnairePage : ContentPage
    {
        ScoreQuestionnairePageVM scoreQuestionnairePageVM;

        public ScoreQuestionnairePage()
        {
            InitializeComponent();

            scoreQuestionnairePageVM = new ScoreQuestionnairePageVM(Navigation);
            BindingContext = scoreQuestionnairePageVM;
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            if (pointLb.Text == "0" || pointLb == null)
            {
                StackPoint.IsVisible = false;
            }
        }

        public ScoreQuestionnairePage(SurveyGroupAnswerRequestModel _answer, List<SurveyGroupScoreModel> _scoreCollection, int? balance, bool hasReward = false)
        {
            InitializeComponent();

            scoreQuestionnairePageVM = new ScoreQuestionnairePageVM(Navigation);
            BindingContext = scoreQuestionnairePageVM;
            scoreQuestionnairePageVM.SurveyAnswersCollection = _answer;
            scoreQuestionnairePageVM.SurveyScoreCollection = new ObservableCollection<SurveyGroupScoreModel>(_scoreCollection);
            // A missing balance is shown as 0.
            scoreQuestionnairePageVM.Balance = balance == null ? 0 : balance.Value;

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            if (hasReward)
            {
                StackPoint.IsVisible = false;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            var score = 0.0;

            // Adds every answer's score across all questions.
            score = scoreQuestionnairePageVM.SurveyAnswersCollection.Questions.Sum(x => x.Answers.Sum(y => y.Score));

            // Rounding first lets float sums land on band edges, e.g. 0.1 + 0.2 gives
            // 0.30000000000000004, which becomes 0.3 and so fits a band ending at 0.3.
            CheckScore(Math.Round(score,2));
        }

        private void CheckScore(double score)
        {
            // Both band ends are inclusive, and SingleOrDefault throws when two bands hold the
            // score, so bands must not overlap, even at a shared edge.
            var scoreSelectIndex = scoreQuestionnairePageVM.SurveyScoreCollection.SingleOrDefault(x => score >= x.StartScore && score <= x.EndScore);

            // With no matching band, the title and extra content keep their current values.
            if (scoreSelectIndex != null)
            {
                scoreQuestionnairePageVM.TitleShow = scoreSelectIndex.TextShow;
                scoreQuestionnairePageVM.ShowExtra = scoreSelectIndex.ThumbnailFlag;
                scoreQuestionnairePageVM.SelectSurveyScore = scoreSelectIndex;
            }
        }

        async void Extra_Tapped(object sender, EventArgs e)
        {
            // The flag blocks repeat taps from pushing a second page while the first push is still
            // running.
            if (scoreQuestionnairePageVM.FlagClick)
            {
                scoreQuestionnairePageVM.FlagClick = false;
                await Navigation.PushAsync(new QuestionnaireExtraPage(scoreQuestionnairePageVM.SelectSurveyScore));
                scoreQuestionnairePageVM.FlagClick = true;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the hardware back press as handled, so it does not navigate
            // back.
            return true;
        }
    }
}
