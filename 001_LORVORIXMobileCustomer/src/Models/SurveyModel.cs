/*
 * Defines survey questions as the app holds them. SurveyModel carries names, limits and bounds,
 * one QuestionComponentModel for the question text and attached file, and a list of
 * OptionComponentModel choices. Both component types create an empty FileModel in a private
 * constructor, so Files is non-null unless incoming data sets it to null. Choice state lives on
 * OptionComponentModel: SelectedChoice drives the check image, and SetSelectedChoice returns the
 * same instance. SurveyAnswerModel is the base shape for a recorded answer and is extended by
 * SurveyGroupAnswerModel.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Models
{
    public class SurveyModel
    {
        public string Name { get; set; }
        public string NameTh { get; set; }
        public string NameEn { get; set; }
        public string Description { get; set; }
        public bool Status { get; set; }

        public string SurveyID { get; set; }

        public QuestionComponentModel QuestionComponent { get; set; }

        public int Limit { get; set; }

        public List<OptionComponentModel> OptionComponents { get; set; }

        public int? Balance { get; set; }

        public int? Min { get; set; }

        public int? Max { get; set; }

        /// <summary>
        /// "Thai" picks NameTh and anything else picks NameEn; the plain Name property is not
        /// consulted here.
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
    }


    public class QuestionComponentModel
    {
        /// <summary>
        /// Private, so code outside this class cannot create instances with new.
        /// </summary>
        private QuestionComponentModel()
        {
            Files = new FileModel();
        }
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public int Flag { get; set; }
        public string Text { get; set; }
        public string TextTh { get; set; }
        public string TextEn { get; set; }
        public string Description { get; set; }
        public string QuestionID { get; set; }
        public int? RankMax { get; set; }
        public FileModel Files { get; set; }

        public string TextShow
        {
            get
            {
                string text = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    text = TextTh;
                }
                else
                {
                    text = TextEn;
                }

                return text;
            }
        }

        /// <summary>
        /// CreatedDate is nullable here, unlike in SurveyGroupModel, so a missing date reaches
        /// GetDateTimeString as null.
        /// </summary>
        public string DateString => Helpers.Utils.GetDateTimeString(this.CreatedDate);
        /// <summary>
        /// Returns a string rather than a number: "0" when the link is missing, empty or
        /// whitespace.
        /// </summary>
        public string HeightImg
        {
            get
            {
                string heightImg = "0";
                // Files is null if the JSON explicitly sets files to null, because that replaces the
                // instance made by the constructor.
                if (!string.IsNullOrWhiteSpace(Files?.Link))
                {
                    heightImg = "Auto";
                }
                return heightImg;
            }
        }
    }

    public class OptionComponentModel
    {
        /// <summary>
        /// Same private constructor pattern as QuestionComponentModel: Files starts as an empty
        /// FileModel.
        /// </summary>
        private OptionComponentModel()
        {
            this.Files = new FileModel();
        }
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public int? Sequence { get; set; }
        public string Text { get; set; }
        public string TextTh { get; set; }
        public string TextEn { get; set; }
        public string Description { get; set; }
        public int Flag { get; set; }
        public string OptionID { get; set; }
        public FileModel Files { get; set; }
        public bool SelectedChoice { get; set; }
        public string TextAnswer { get; set; }
        public string TextShow
        {
            get
            {
                string text = "";
                if (Helpers.Settings.GeneralSelectedLanguage == "Thai")
                {
                    text = TextTh;
                }
                else
                {
                    text = TextEn;
                }

                return text;
            }
        }

        /// <summary>
        /// A Sequence of 0 becomes null, and any other value passes through, null included. For
        /// example, Sequence 2 gives 2 and Sequence 0 gives null.
        /// </summary>
        public int? OrderNumber
        {
            get
            {
                int? result = null;
                if (Sequence != 0)
                {
                    result = Sequence;
                }
                return result;
            }
        }

        /// <summary>
        /// Starts with the greycircle image name and switches to greenright when SelectedChoice is
        /// true; each string becomes an ImageSource through ImageSource's implicit string
        /// conversion.
        /// </summary>
        public ImageSource SelectedImage
        {
            get
            {
                ImageSource result = "greycircle";
                if (SelectedChoice)
                {
                    result = "greenright";
                }
                return result;
            }
        }
        /// <summary>
        /// Unlike QuestionComponentModel.HeightImg, this returns an int: 100 when the file link is
        /// non-blank, otherwise 0. Files?.Link guards against a null Files.
        /// </summary>
        public int HeightImg
        {
            get
            {
                int heightImg = 0;
                if (!string.IsNullOrWhiteSpace(Files?.Link))
                {
                    heightImg = 100;
                }
                return heightImg;
            }
        }
        public int Score { get; set; }

        /// <summary>
        /// Sets SelectedChoice and returns this same object, so the call can sit inside an
        /// expression such as a projection over the options.
        /// </summary>
        public OptionComponentModel SetSelectedChoice(bool value)
        {
            this.SelectedChoice = value;
            return this;
        }
    }

    /// <summary>
    /// Base64 and Link are separate fields; of the two, only Link is read by the HeightImg
    /// properties.
    /// </summary>
    public class FileModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public string Base64 { get; set; }
        public string Link { get; set; }
        public string FileName { get; set; }
        public string FileType { get; set; }
        public int? Type { get; set; }
        public string Remark { get; set; }
    }
    /// <summary>
    /// Ties an answer to a question and an option by their string IDs; SurveyGroupAnswerModel adds
    /// a category and a score.
    /// </summary>
    public class SurveyAnswerModel
    {
        public string Id { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public int Version { get; set; }
        public string Ask { get; set; }
        public int? Sequence { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public string QuestionComponentID { get; set; }
        public string OptionComponentID { get; set; }
        public string Name { get; set; }
        public string PartyID { get; set; }
    }
}
