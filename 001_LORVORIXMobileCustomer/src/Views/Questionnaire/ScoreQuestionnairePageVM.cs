/*
 * Backs a questionnaire score page with bindable state: a loading flag, an extra-section flag, a
 * balance, a title, submitted answers and score groups. Each property raises a change notification
 * only when its value really changes. Two commands rewrite the navigation stack. Each removes
 * earlier pages under the current one, inserts a target page directly beneath it, then pops
 * without animation, so the user lands on the target and cannot go back through the removed pages.
 * A shared FlagClick gate ignores repeat taps while that navigation runs.
 */
using System;
using System.Linq;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    public class ScoreQuestionnairePageVM : BaseViewModel
    {
        private bool _Showloading;
        public bool Showloading
        {
            get => _Showloading;
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged(nameof(Showloading));
                }
            }
        }

        /// <summary>
        /// Computed on every read from the language setting, with no change notification, so a
        /// binding keeps the old image until it re-reads. Any language other than "Thai" falls back
        /// to the English gif.
        /// </summary>
        public string ImgeShowloading { get => (Settings.GeneralSelectedLanguage == "Thai") ? "showloading_th.gif" : "showloading_en.gif"; }

        private bool _ShowExtra;
        public bool ShowExtra
        {
            get => _ShowExtra;
            set
            {
                if (_ShowExtra != value)
                {
                    _ShowExtra = value;
                    OnPropertyChanged(nameof(ShowExtra));
                }
            }
        }
        
        private int _Balance;
        public int Balance
        {
            get => _Balance;
            set
            {
                if (_Balance != value)
                {
                    _Balance = value;
                    OnPropertyChanged(nameof(Balance));
                }
            }
        }

        private string _TitleShow;
        public string TitleShow
        {
            get => _TitleShow;
            set
            {
                if (_TitleShow != value)
                {
                    _TitleShow = value;
                    OnPropertyChanged(nameof(TitleShow));
                }
            }
        }

        private SurveyGroupAnswerRequestModel _SurveyAnswersCollection;
        public SurveyGroupAnswerRequestModel SurveyAnswersCollection
        {
            get => _SurveyAnswersCollection;
            set
            {
                if (_SurveyAnswersCollection != value)
                {
                    _SurveyAnswersCollection = value;
                    OnPropertyChanged(nameof(SurveyAnswersCollection));
                }
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<SurveyGroupScoreModel> _SurveyScoreCollection;
        public System.Collections.ObjectModel.ObservableCollection<SurveyGroupScoreModel> SurveyScoreCollection
        {
            get => _SurveyScoreCollection;
            set
            {
                if (_SurveyScoreCollection != value)
                {
                    _SurveyScoreCollection = value;
                    OnPropertyChanged(nameof(SurveyScoreCollection));
                }
            }
        }

        /// <summary>
        /// Passed to QuestionnaireExtraPage by ExtraCommand. It may still be null there if nothing
        /// was selected.
        /// </summary>
        private SurveyGroupScoreModel _SelectSurveyScore;
        public SurveyGroupScoreModel SelectSurveyScore
        {
            get => _SelectSurveyScore;
            set
            {
                if (_SelectSurveyScore != value)
                {
                    _SelectSurveyScore = value;
                    OnPropertyChanged(nameof(SelectSurveyScore));
                }
            }
        }

        public DelegateCommand QuestionnaireAllCommand { get; }
        public DelegateCommand ExtraCommand { get; }

        /// <summary>
        /// The base receives null. The supplied INavigation is stored so the commands can edit its
        /// stack.
        /// </summary>
        public ScoreQuestionnairePageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            QuestionnaireAllCommand = new DelegateCommand(QuestionnaireAllCommandAsync);
            ExtraCommand = new DelegateCommand(ExtraCommandAsync);
        }
        
        private async void QuestionnaireAllCommandAsync(object obj)
        {
            // FlagClick is cleared before navigating and set again only after PopAsync finishes,
            // so a second tap during the transition does nothing.
            if (FlagClick)
            {
                FlagClick = false;
                // Each removal takes the page just under the current one. With stack [A,B,C,D],
                // the first removal drops C, giving [A,B,D], and the second drops B, giving [A,D].
                // At least three pages must be on the stack.
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                // Gives [A,QuestionnaireAll,D]. The pop that follows leaves [A,QuestionnaireAll].
                Navigation.InsertPageBefore(new QuestionnaireAll(), Navigation.NavigationStack.Last());
                await Navigation.PopAsync(false);
                FlagClick = true;
            }
        }

        private async void ExtraCommandAsync(object obj)
        {
            if (FlagClick)
            {
                FlagClick = false;
                // With stack [A,B,C], B is removed, the extra page is inserted before C, and the
                // pop leaves [A,ExtraPage].
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                Navigation.InsertPageBefore(new QuestionnaireExtraPage(SelectSurveyScore), Navigation.NavigationStack.Last());
                await Navigation.PopAsync(false);
                FlagClick = true;
            }
        }
    }
}
