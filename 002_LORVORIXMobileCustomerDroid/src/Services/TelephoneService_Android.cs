using LORVORIX.MobileCustomer.Droid.Services;
using LORVORIX.MobileCustomer.Interface;
using PhoneNumbers;
using Xamarin.Forms;

[assembly: Dependency(typeof(TelephoneService_Android))]
namespace LORVORIX.MobileCustomer.Droid.Services
{
    /// <summary>
    /// Android implementation of ITelephoneService. The number must be written with its "+" country
    /// code, and is valid only if it is a real number for that country.
    /// </summary>
    public class TelephoneService_Android : ITelephoneService
    {
        public bool GetISDCode(string phoneNum)
        {
            var phoneNumberUtil = PhoneNumberUtil.GetInstance();
            try
            {
                return phoneNumberUtil.IsValidNumber(phoneNumberUtil.Parse(phoneNum, null));
            }
            catch (NumberParseException)
            {
                return false;
            }
        }
    }
}
