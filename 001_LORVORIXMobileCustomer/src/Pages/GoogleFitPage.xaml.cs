/*
 * Shows a step count and passes the send and receive button taps on to the platform fitness
 * service found through DependencyService. Each time the page appears, the count starts from the
 * stored setting and then follows "StepCounter" messages from MainPage. The start, stop and reset
 * buttons only show an alert.
 */
using LORVORIX.MobileCustomer.GoogleFitInterfaces;
using LORVORIX.MobileCustomer.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Pages
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class GoogleFitPage : ContentPage
  {
    public GoogleFitPage()
    {
      InitializeComponent();
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();

      // Fills the label with the last saved total so it shows a value before any message arrives.
      counter.Text = Settings.GeneralTotalStepsCount;
      Xamarin.Forms.MessagingCenter.Subscribe<MainPage, String>(this, "StepCounter", (sender, arg) =>
      {
        counter.Text = arg;
      });
    }

    void StartHandle_Clicked(object sender, EventArgs e)
    {
      DisplayAlert("Message", "Start service succcess fully", "OK");
    }

    void StopHandle_Clicked(object sender, EventArgs e)
    {
      DisplayAlert("Message", "Stop service succcess fully", "OK");
    }

    void ResetHandle_Clicked(object sender, EventArgs e)
    {
      DisplayAlert("Message", "Reset counter succcess fully", "OK");
    }

    void SendHandle_Clicked(object sender, EventArgs e)
    {
      // The implementation is looked up again on each tap from what the platform registered for
      // IFitnessDataEvents.
      var ourFitnessDataEvents = DependencyService.Get<IFitnessDataEvents>();
      ourFitnessDataEvents.SendDataToFitORHelthKit();
    }

    void ReceiveHandle_Clicked(object sender, EventArgs e)
    {
      var ourFitnessDataEvents = DependencyService.Get<IFitnessDataEvents>();
      ourFitnessDataEvents.RetriveDataToFitORHelthKit();
    }
  }
}
