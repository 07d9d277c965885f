/*
 * Holds survey group data and the answer payloads built from it. A SurveyGroupModel carries score
 * bands (SurveyGroupScoreModel) and a list of SurveyQuestionModel, which extends SurveyModel with
 * score, sequence, a required flag and slider state. Answers go out as a
 * SurveyGroupAnswerRequestModel. It holds a list of SurveyQuestionAnswerModel, each with its own
 * SurveyGroupAnswerModel answers. SurveyQuestionAnswerModel also drives the Next button:
 * CheckValid decides whether there are enough answers, and the two colour properties follow it.
 * Every *Show property reads Helpers.Settings.GeneralSelectedLanguage on each get, so it returns
 * the value for the language set at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Models
{
    public class SurveyGroupModel
    {
        public Guid Id { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public int? Order { get; set; }
        public string Code { get; set; }
        public string NameTh { get; set; }
        public string NameEn { get; set; }
        public int? Balance { get; set; }
        public string Url { get; set; }
        public string ImageTh { get; set; }
        public string ImageEn { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool Active { get; set; }
        public bool ShowPopup { get; set; }
        public bool HasReward { get; set; }
        public List<SurveyGroupScoreModel> Scores { get; set; }
        public double? LoyaltyBalance { get; set; }
        public List<SurveyQuestionModel> Questions { get; set; }

        /// <summary>
        /// Returns NameTh only when the selected language is exactly "Thai"; any other value gives
        /// NameEn, which may be null.
        /// </summary>
        public string NameShow
        {
            get
            {
                string name = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    name = NameTh;
                }
                else
                {
                    name = NameEn;
                }

                return name;
            }
        }


        /// <summary>
        /// Follows the same language rule as NameShow, choosing between the Thai and English image
        /// strings.
        /// </summary>
        public string ImageShow
        {
            get
            {
                string image = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    image = ImageTh;
                }
                else
                {
                    image = ImageEn;
                }

                return image;
            }
        }

        /// <summary>
        /// CreatedDate is non-nullable here, so an unset date reaches GetDateTimeString as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public string DateString => Helpers.Utils.GetDateTimeString(this.CreatedDate);
    }

    /// <summary>
    /// Adds per-question score, category, flag, sequence and required data to SurveyModel. The
    /// slider fields keep item count, current score, position and X/Y translation on the question
    /// itself.
    /// </summary>
    public class SurveyQuestionModel : SurveyModel
    {
        public int? Score { get; set; }
        /// <summary>
        /// SurveyCategolyId is a non-nullable Guid, so a missing value is Guid.Empty.
        /// </summary>
        public Guid SurveyCategolyId { get; set; }
        public int? Flag { get; set; }
        public int? Sequence { get; set; }
        public bool Required { get; set; }


        #region Slider
        public bool FlagUpdate { get; set; }

        public bool ShowQuest { get; set; }

        public int SlideScoreNumberOfItems { get; set; }

        public int CurrentSlideScore { get; set; }

        public int CurrentSlidePosition { get; set; }

        public double CurrentSlideTranslateXValue { get; set; }

        public double CurrentSlideTranslateYValue { get; set; }
        #endregion
    }

    /// <summary>
    /// The constructor creates an empty Questions list, so callers can add to it at once. Questions
    /// is virtual, so a subclass may override it.
    /// </summary>
    public class SurveyGroupAnswerRequestModel
    {
        public Guid SurveyId { get; set; }
        public string Code { get; set; }
        public SurveyGroupAnswerRequestModel()
        {
            this.Questions = new List<SurveyQuestionAnswerModel>();
        }
        public virtual List<SurveyQuestionAnswerModel> Questions { get; set; }
    }

    public class SurveyQuestionAnswerModel
    {
        public string QuestionComponentID { get; set; }

        public int? MaxRank { get; set; }

        public int QuestFlag { get; set; }

        /// <summary>
        /// The Previous button is shown by default. NextBtnText takes the localized LabelNext
        /// resource once, when the instance is created, so a later language change does not update
        /// it.
        /// </summary>
        public bool ShowPreviousBtn { get; set; } = true;

        public string NextBtnText { get; set; } = Resources.AppResource.LabelNext;

        /// <summary>
        /// The Next text colour starts as white.
        /// </summary>
        public Color NextTextColor { get; set; } = Color.FromHex("#FFFFFF");

        /// <summary>
        /// Answers starts empty, so CheckValid can call Answers.Any() without a null check unless a
        /// caller assigns null.
        /// </summary>
        public SurveyQuestionAnswerModel()
        {
            this.Answers = new List<SurveyGroupAnswerModel>();
        }
        public virtual List<SurveyGroupAnswerModel> Answers { get; set; }

        #region Slider
        /// <summary>
        /// With no answers the result is false. For QuestFlag 144145004, marked Rank, it becomes
        /// true once the answer count reaches MaxRank: with MaxRank 3, two answers give false and
        /// three give true. If MaxRank is null, the lifted comparison Count &gt;= null is false, so
        /// a rank question stays invalid. Any other QuestFlag, marked Slider, is valid with one
        /// answer.
        /// </summary>
        public bool CheckValid
        {
            get
            {
                bool result = false;
                if (Answers.Any())
                {
                    if (this.QuestFlag == 144145004) // Rank
                    {
                        result = Answers.Count >= MaxRank;
                    }
                    else
                    {
                        result = true; // Slider
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Grey #CDD0CF while CheckValid is false and #150F96 once it is true;
        /// NextTextBackgroundColor below repeats the same rule.
        /// </summary>
        public Color NextBtnBackgroundColor
        {
            get
            {
                Color result = Color.FromHex("#CDD0CF");
                if (this.CheckValid)
                {
                    result = Color.FromHex("#150F96");
                }
                return result;
            }
        }
        public Color NextTextBackgroundColor
        {
            get
            {
                Color result = Color.FromHex("#CDD0CF");
                if (this.CheckValid)
                {
                    result = Color.FromHex("#150F96");
                }
                return result;
            }
        }
        #endregion
    }

    /// <summary>
    /// Adds a category Guid and an integer score to the base answer fields.
    /// </summary>
    public class SurveyGroupAnswerModel : SurveyAnswerModel
    {
        public Guid SurveyCategolyID { get; set; }
        public int Score { get; set; }
    }

    /// <summary>
    /// Describes a score band from StartScore to EndScore, with Thai and English title, topic and
    /// detail text. It also has a thumbnail string with its ThumbnailFlag.
    /// </summary>
    public class SurveyGroupScoreModel
    {
        public Guid Id { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public string TitleTH { get; set; }
        public string TitleEN { get; set; }
        public int StartScore { get; set; }
        public int EndScore { get; set; }
        public bool ThumbnailFlag { get; set; }
        public string Thumbnail { get; set; }
        public string TopicTH { get; set; }
        public string DetailTH { get; set; }
        public string TopicEN { get; set; }
        public string DetailEN { get; set; }

        #region ShowText
        /// <summary>
        /// TextShow, TopicShow and DetaiShow each choose the Thai field when the language is
        /// exactly "Thai" and the English field for every other value.
        /// </summary>
        public string TextShow
        {
            get
            {
                string text = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    text = TitleTH;
                }
                else
                {
                    text = TitleEN;
                }

                return text;
            }
        }

        public string TopicShow
        {
            get
            {
                string text = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    text = TopicTH;
                }
                else
                {
                    text = TopicEN;
                }

                return text;
            }
        }

        public string DetaiShow
        {
            get
            {
                string text = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    text = DetailTH;
                }
                else
                {
                    text = DetailEN;
                }

                return text;
            }
        }
        #endregion
    }
}
