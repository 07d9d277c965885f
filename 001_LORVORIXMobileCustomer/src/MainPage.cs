using Xamarin.Forms;

namespace LORVORIX.MobileCustomer
{
    /// <summary>
    /// Sender type of the fitness and hospital messages (MessagingCenter "StepCounter",
    /// "CaloriesCounter", "DistanceCounter", "GetHospitalDetail"...).
    /// </summary>
    public class MainPage : ContentPage
    {
    }
}
