using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// A label whose characters stand LetterSpacing apart, as in the OTP boxes.
    /// </summary>
    public class LetterSpacingLabel : Label
    {
        public float LetterSpacing { get => (float)CharacterSpacing; set => CharacterSpacing = value; }
    }
}
