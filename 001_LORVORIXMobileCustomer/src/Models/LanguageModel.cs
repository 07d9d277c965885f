/*
 * One selectable language entry: flag and check icons, Thai and English labels, a general label,
 * and background and text colours.
 */
namespace LORVORIX.MobileCustomer.Models
{
    public class LanguageModel
    {
        public string FlagIcon { get; set; }
        public string LanguageTextInThai { get; set; }
        public string LanguageTextInEnglish { get; set; }
        public string LanguagesLabel { get; set; }
        public string CheckIcon { get; set; }
        public string BackgroundColor { get; set; }
        public string TextColor { get; set; }
    }
}
