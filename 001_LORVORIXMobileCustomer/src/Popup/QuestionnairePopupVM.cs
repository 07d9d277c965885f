/*
 * View model behind a survey popup that collects answers and submits them when the user taps
 * Continue. SetAnswerSet must run after SurveyCollection is assigned; it seeds the answer request
 * with the first question. CheckValidAnswer recolours the Continue button, and that colour decides
 * whether a tap does anything. On a tap, ContinueCommandAsync logs an event, calls
 * SubmitAnswerApi, and reads the _answerSubmitted flag that SubmitAnswerApi leaves behind. Only on
 * success does it add the survey's points, close this popup and open a score popup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views;
using LORVORIX.MobileCustomer.Interfaces;
using Acr.UserDialogs;
using System.Collections.Generic;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;

namespace LORVORIX.MobileCustomer.Popup
{
    public class QuestionnairePopupVM : Views.BaseViewModel
    {
        #region properties

        /// <summary>
        /// Resolved once in the constructor and used only for the "popup_survey" event sent before
        /// each submit.
        /// </summary>
        IEventTracker eventTracker;

        /// <summary>
        /// Written only by SubmitAnswerApi and read by ContinueCommandAsync straight after that
        /// call returns.
        /// </summary>
        private bool _answerSubmitted;

        private string _PageType;

        private SurveyGroupModel _SurveyCollection;

        private SurveyQuestionModel _SurveyQuestionData;

        private SurveyGroupAnswerRequestModel _SurveyAnswersCollection;

        /// <summary>
        /// This grey is the starting colour, so Continue does nothing until CheckValidAnswer sets
        /// the active colour.
        /// </summary>
        private Color _ContinueBtnColor = Color.FromHex("#CDD0CF");

        public QuestionnairePopupVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            ContinueCommand = new DelegateCommand(ContinueCommandAsync);
            eventTracker = DependencyService.Get<IEventTracker>();
        }

        public string PageType
        {
            get { return _PageType; }
            set
            {
                if (_PageType != value)
                {
                    _PageType = value;
                    OnPropertyChanged("PageType");
                }
            }
        }

        public Color ContinueBtnColor
        {
            get { return _ContinueBtnColor; }
            set
            {
                if (_ContinueBtnColor != value)
                {
                    _ContinueBtnColor = value;
                    OnPropertyChanged("ContinueBtnColor");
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

        public SurveyQuestionModel SurveyQuestionData
        {
            get { return _SurveyQuestionData; }
            set
            {
                if (_SurveyQuestionData != value)
                {
                    _SurveyQuestionData = value;
                    OnPropertyChanged("SurveyQuestionData");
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
        #endregion

        #region Command
        public DelegateCommand ContinueCommand { get; }
        #endregion

        /// <summary>
        /// FlagClick stops a second tap from running while one is in progress. Every exit path sets
        /// it back to true, including early returns and the catch, so the button is never left
        /// locked.
        /// </summary>
        private async void ContinueCommandAsync(object obj)
        {
            try
            {
                if (FlagClick)
                {
                    FlagClick = false;
                    // The button colour doubles as the enabled state. Any colour other than
                    // #150F96 makes the tap a no-op.
                    if (ContinueBtnColor == Color.FromHex("#150F96"))
                    {
                        // Trace event "popup_survey" with attributes ["survey_id","survey_name_th","survey_name_en"]
                        var Attributes = new Dictionary<string, string>
                        {
                            { "survey_id", SurveyCollection.Id.ToString() },
                            { "survey_name_th", SurveyCollection.NameTh },
                            { "survey_name_en", SurveyCollection.NameEn },
                        };
                        eventTracker.SendEvent("popup_survey", Attributes);

                        // If the post fails or the device is offline, the popup stays open and the
                        // user can tap again.
                        await SubmitAnswerApi();

                        if (!_answerSubmitted)
                        {
                            FlagClick = true;
                            return;
                        }

                        #region Point

                        // A null Balance adds nothing. Points are credited only after the
                        // answers were submitted. Example: 120 points plus a Balance of 50 gives 170.
                        Settings.GeneralAppPoint = Settings.GeneralAppPoint + (SurveyCollection.Balance.HasValue == false ? 0 : SurveyCollection.Balance.Value);

                        #endregion

                        // Pops the top popup, which is expected to be this questionnaire, before
                        // the score popup is pushed. A null Balance is passed to ScorePopup
                        // unchanged.
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();

                        await Navigation.PushPopupAsync(new ScorePopup(SurveyCollection.Balance, SurveyCollection.HasReward), true);

                        FlagClick = true;
                    }
                    else
                    {
                        FlagClick = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including from a null SurveyCollection, is swallowed here after
                // the button is unlocked.
                FlagClick = true;
            }
        }

        /// <summary>
        /// The answer model supplies the colour, so the answer model decides whether Continue is
        /// enabled.
        /// </summary>
        public void CheckValidAnswer(SurveyQuestionAnswerModel _quest)
        {
            ContinueBtnColor = _quest.NextBtnBackgroundColor;
        }

        /// <summary>
        /// Does nothing if SurveyCollection is null. If the question list is empty, First() throws,
        /// and the catch leaves SurveyAnswersCollection unset or without a question.
        /// </summary>
        public async Task SetAnswerSet()
        {
            try
            {
                if (SurveyCollection != null)
                {
                    #region Initial Data
                    SurveyQuestionData = new SurveyQuestionModel();
                    SurveyQuestionData = SurveyCollection.Questions.First();
                    // A new request is built on each call, so answers from an earlier run are not
                    // reused. It carries the survey's Code and Id for the post.
                    SurveyAnswersCollection = new SurveyGroupAnswerRequestModel();
                    SurveyAnswersCollection.Code = SurveyCollection.Code;
                    SurveyAnswersCollection.SurveyId = SurveyCollection.Id;
                    // When Flag matches this value and Min is null, reading Min.Value throws. The
                    // catch then skips the Add below.
                    if (SurveyQuestionData.Flag == 144145002) { _ = SurveyQuestionData.Min.Value; }
                    // Adds a single answer entry for the first question with the Previous button
                    // hidden. Flag.Value throws if Flag is null, and that is also caught.
                    SurveyAnswersCollection.Questions.Add(new SurveyQuestionAnswerModel() { ShowPreviousBtn = false, NextBtnText = AppResource.LabelNext, QuestFlag = SurveyQuestionData.Flag.Value, MaxRank = SurveyQuestionData.QuestionComponent.RankMax });
                    #endregion
                }
            }
            catch (Exception ex)
            {
            }
        }

        public async Task SubmitAnswerApi()
        {
            // Reset before each attempt, so a success from an earlier tap cannot count for this
            // one.
            _answerSubmitted = false;
            try
            {
                // When offline, the user only sees an alert and nothing is queued. The caller
                // then credits no points and shows no score.
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The post runs on a thread-pool thread. ConfigureAwait(false) means the rest
                    // of this method may resume off the UI thread.
                    await Task.Run(async () =>
                    {
                        // With no business object, nothing is posted and the flag stays false.
                        if (_businessCode != null)
                        {
                            await _businessCode.PostSurveyGroupAnswerApi(SurveyAnswersCollection, new Action<object>(async (resObj) =>
                            {
                                // Only the success callback sets the flag. The failure callback
                                // below leaves it false, so the caller treats that case like being
                                // offline.
                                _answerSubmitted = true;
                                try
                                {
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        return;
                                    });
                                }
                                catch (Exception ex)
                                {

                                }
                            }), new Action<object>(async (objj) =>
                            {
                                return;
                            }));
                        }
                    }).ConfigureAwait(false);
                }
                else
                {
                    await UserDialogs.Instance.AlertAsync("No Network Connection found, Please try again!", "Alert", "Okay");
                }
            }
            catch (Exception er)
            {

            }
        }
    }
}
