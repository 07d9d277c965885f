/*
 * View model for a questionnaire detail page. It takes a loaded SurveyGroupModel and builds a
 * matching answer request with one entry per question. As each answer is validated, it updates the
 * navigation-button appearance and a completion percentage, then posts the answers and opens the
 * score page. SurveyCollection must be set before SetAnswerSet, and SetAnswerSet must run before
 * CheckValidAnswer, CalPercent or SubmitAnswerApi, because those read SurveyAnswersCollection.
 * Showloading is raised around the async work so the page can show a loading image.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Models;
using System;
using System.Linq;
using Xamarin.Forms;
using Plugin.Connectivity;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using LORVORIX.MobileCustomer.Helpers;
namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    /// <summary>
    /// Navigation comes from the hosting page and is used both to pop back and to push the score
    /// page.
    /// </summary>
    class QuestionnaireDetailPageVM : BaseViewModel
    {



        private bool _Showloading;
        private bool _IsShowPreviousBtn = true;

        /// <summary>
        /// These three colours and the button text below are only initial values. CheckValidAnswer
        /// replaces them with the values carried by the current answer entry.
        /// </summary>
        private Color _NextBtnBackgroundColor = Color.FromHex("#CDD0CF");

        private Color _NextTextBackgroundColor = Color.FromHex("#CDD0CF");

        private Color _NextTextColor = Color.FromHex("#FFFFFF");
        private string _NextBtnText = AppResource.LabelNext;
        private int _CurrentIndex;
        private decimal _CurrentPercent;
        private SurveyGroupModel _SurveyCollection;
        private SurveyGroupAnswerRequestModel _SurveyAnswersCollection;
        private bool _IsNoPopupQuest;

        /// <summary>
        /// Passes null to the base constructor and keeps the page's INavigation for BackCommand and
        /// SubmitAnswerApi.
        /// </summary>
        public QuestionnaireDetailPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
        }

        /// <summary>
        /// Like every settable property here, the setter raises PropertyChanged only when the new
        /// value differs, so bindings get no redundant notifications.
        /// </summary>
        public bool Showloading
        {
            get { return _Showloading; }
            set
            {
                if (_Showloading != value)
                {
                    _Showloading = value;
                    OnPropertyChanged("Showloading");
                }
            }
        }

        /// <summary>
        /// Recomputed on every read from the selected language, and any value other than "Thai"
        /// falls back to the English image. It raises no change notification of its own.
        /// </summary>
        public string ImgeShowloading
        {
            get
            {
                if (Settings.GeneralSelectedLanguage == "Thai")
                {
                    return "showloading_th.gif";
                }
                else
                {
                    return "showloading_en.gif";
                }
            }
        }

        public int CurrentIndex
        {
            get { return _CurrentIndex; }
            set
            {
                if (_CurrentIndex != value)
                {
                    _CurrentIndex = value;
                    OnPropertyChanged("CurrentIndex");
                }
            }
        }

        public decimal CurrentPercent
        {
            get { return _CurrentPercent; }
            set
            {
                if (_CurrentPercent != value)
                {
                    _CurrentPercent = value;
                    OnPropertyChanged("CurrentPercent");
                }
            }
        }
        public bool IsShowPreviousBtn
        {
            get { return _IsShowPreviousBtn; }
            set
            {
                if (_IsShowPreviousBtn != value)
                {
                    _IsShowPreviousBtn = value;
                    OnPropertyChanged("IsShowPreviousBtn");
                }
            }
        }
        public Color NextBtnBackgroundColor
        {
            get { return _NextBtnBackgroundColor; }
            set
            {
                if (_NextBtnBackgroundColor != value)
                {
                    _NextBtnBackgroundColor = value;
                    OnPropertyChanged("NextBtnBackgroundColor");
                }
            }
        }
        public Color NextTextBackgroundColor
        {
            get { return _NextTextBackgroundColor; }
            set
            {
                if (_NextTextBackgroundColor != value)
                {
                    _NextTextBackgroundColor = value;
                    OnPropertyChanged("NextTextBackgroundColor");
                }
            }
        }
        public Color NextTextColor
        {
            get { return _NextTextColor; }
            set
            {
                if (_NextTextColor != value)
                {
                    _NextTextColor = value;
                    OnPropertyChanged("NextTextColor");
                }
            }
        }
        public string NextBtnText
        {
            get { return _NextBtnText; }
            set
            {
                if (_NextBtnText != value)
                {
                    _NextBtnText = value;
                    OnPropertyChanged("NextBtnText");
                }
            }
        }
        public SurveyGroupModel SurveyCollection
        {
            get { return _SurveyCollection; }
            set
            {
                if (_SurveyCollection != value)
                {
                    _SurveyCollection = value;
                    OnPropertyChanged("SurveyCollection");
                }
            }
        }
        public SurveyGroupAnswerRequestModel SurveyAnswersCollection
        {
            get { return _SurveyAnswersCollection; }
            set
            {
                if (_SurveyAnswersCollection != value)
                {
                    _SurveyAnswersCollection = value;
                    OnPropertyChanged("SurveyAnswersCollection");
                }
            }
        }
        public bool IsNoPopupQuest
        {
            get { return _IsNoPopupQuest; }
            set
            {
                if (_IsNoPopupQuest != value)
                {
                    _IsNoPopupQuest = value;
                    OnPropertyChanged("IsNoPopupQuest");
                }
            }
        }




        public DelegateCommand BackCommand { get; }

        /// <summary>
        /// An async void command handler that simply pops the current page off the navigation
        /// stack.
        /// </summary>
        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Copies the button state stored on the given answer entry into the bound properties, then
        /// recalculates the progress percentage. It needs both SurveyCollection and
        /// SurveyAnswersCollection to be populated.
        /// </summary>
        public void CheckValidAnswer(SurveyQuestionAnswerModel _quest)
        {

            IsShowPreviousBtn = _quest.ShowPreviousBtn;
            NextBtnBackgroundColor = _quest.NextBtnBackgroundColor;
            NextTextBackgroundColor = _quest.NextTextBackgroundColor;
            NextTextColor = _quest.NextTextColor;
            NextBtnText = _quest.NextBtnText;
            CalPercent();
        }

        /// <summary>
        /// Each question is worth 100 divided by the question count, and the percentage is that
        /// share multiplied by the number of valid answers. For example, 3 valid out of 7 gives
        /// 14.2857… × 3 = 42.857…, which shows as 43. Math.Round on decimal rounds halves to even,
        /// so 1 of 8 gives 12.5, which becomes 12. A survey with zero questions makes the division
        /// throw DivideByZeroException.
        /// </summary>
        public void CalPercent()
        {
            // Counted as decimal so the multiplication below stays in decimal arithmetic.
            decimal iAnswered = SurveyAnswersCollection.Questions.Count(x => x.CheckValid == true);
            decimal iPercentPerQuest = new decimal(100) / Convert.ToDecimal(SurveyCollection.Questions.Count);
            CurrentPercent = Math.Round((iPercentPerQuest * iAnswered), 0);
        }

        /// <summary>
        /// Contains no await, so it finishes synchronously despite returning Task. If
        /// SurveyCollection is null it only toggles Showloading and leaves SurveyAnswersCollection
        /// as it was.
        /// </summary>
        public async Task SetAnswerSet()
        {
            try
            {
                Showloading = true;
                if (SurveyCollection != null)
                {
                    // Each call replaces any earlier answer request, carrying over the survey's
                    // Code and Id.
                    SurveyAnswersCollection = new SurveyGroupAnswerRequestModel();
                    SurveyAnswersCollection.Code = SurveyCollection.Code;
                    SurveyAnswersCollection.SurveyId = SurveyCollection.Id;
                    int ind = 0;
                    // IsNoPopupQuest ends up true only when the survey does not use a popup and
                    // has more than one question.
                    if (SurveyCollection.ShowPopup)
                    {
                        IsNoPopupQuest = false;

                    }
                    else
                    {
                        if (SurveyCollection.Questions.Count > 1)
                        {
                            IsNoPopupQuest = true;
                        }
                        else
                        {
                            IsNoPopupQuest = false;
                        }
                    }
                    // Index of the last question. With a single question this is 0, so the ind ==
                    // 0 branch handles it.
                    int Questlength = SurveyCollection.Questions.Count - 1;
                    foreach (SurveyQuestionModel _quest in SurveyCollection.Questions)
                    {
                        if (_quest.Flag == 144145002)
                        {
                            var valll = _quest.Min.Value;
                        }
                        // Only the first entry hides the Previous button. All the other branches
                        // add identical entries, and every entry starts with the Next label and
                        // the question's RankMax.
                        if (ind == 0)
                        {
                            SurveyAnswersCollection.Questions.Add(new SurveyQuestionAnswerModel() { QuestFlag = _quest.Flag.Value, ShowPreviousBtn = false, NextBtnText = AppResource.LabelNext, MaxRank = _quest.QuestionComponent.RankMax });
                        }
                        else if (ind == Questlength)
                        {
                            SurveyAnswersCollection.Questions.Add(new SurveyQuestionAnswerModel() { QuestFlag = _quest.Flag.Value, ShowPreviousBtn = true, NextBtnText = AppResource.LabelNext, MaxRank = _quest.QuestionComponent.RankMax });
                        }
                        else
                        {
                            SurveyAnswersCollection.Questions.Add(new SurveyQuestionAnswerModel() { QuestFlag = _quest.Flag.Value, ShowPreviousBtn = true, NextBtnText = AppResource.LabelNext, MaxRank = _quest.QuestionComponent.RankMax });
                        }
                        // Entries are appended in question order, so answer entry i lines up with
                        // SurveyCollection.Questions[i].
                        ind++;
                    }
                }
                Showloading = false;
            }
            catch (Exception)
            {
                Showloading = false;

            }
        }


        /// <summary>
        /// Checks connectivity first, then posts the answers through _businessCode with one success
        /// callback and one failure callback. Posting happens only when _businessCode is non-null.
        /// </summary>
        public async Task SubmitAnswerApi()
        {
            try
            {

                Showloading = true;
                if (CrossConnectivity.Current.IsConnected == true)
                {
                    // The post runs on a thread-pool thread, so the success path marshals its UI
                    // work back with Device.BeginInvokeOnMainThread.
                    await Task.Run(async () =>
                    {
                        if (_businessCode != null)
                        {
                            await _businessCode.PostSurveyGroupAnswerApi(SurveyAnswersCollection, async (resObj) =>
                            {
                                try
                                {
                                    // On success it hides the loader and pushes
                                    // ScoreQuestionnairePage, passing the submitted answers
                                    // together with the survey's Scores, Balance and HasReward.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        Showloading = false;
                                        await Navigation.PushAsync(new ScoreQuestionnairePage(SurveyAnswersCollection, SurveyCollection.Scores, SurveyCollection.Balance, SurveyCollection.HasReward));

                                    });
                                }
                                catch (Exception exc)
                                {
                                    Showloading = false;
                                    await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                                }

                            }, async (objj) =>
                            {
                                Showloading = false;
                                await UserDialogs.Instance.AlertAsync("Something went wrong. Please try again!", "Alert", "Okay");
                            });
                        }

                    }).ConfigureAwait(false);
                }
                else
                {
                    Showloading = false;
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");

                }

            }
            catch (Exception exc)
            {
                Showloading = false;
            }

        }
    }
}
