/*
 * Shows one survey group score's topic, detail text and thumbnail, all copied into the page's
 * labels and image once when it is built. A back tap pops the page without animation.
 */
using System;
using LORVORIX.MobileCustomer.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionnaireExtraPage : ContentPage
    {
        SurveyGroupScoreModel Score;
        /// <summary>
        /// Set to false while a back navigation is in progress, so repeated taps start only one
        /// pop.
        /// </summary>
        bool FlagClick = true;
        public QuestionnaireExtraPage(SurveyGroupScoreModel _score)
        {
            InitializeComponent();
            // Keeps content inside the iOS safe area.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);
            Score = new SurveyGroupScoreModel();
            Score = _score;
            LblTopic.Text = Score.TopicShow;
            Description.Text = Score.DetaiShow; ;
            thumbnailImage.Source = Score.Thumbnail;
        }

        async void BackPressed_Tapped(object sender, EventArgs e)
        {
            if (FlagClick)
            {
                // Cleared before awaiting, so a second tap during the pop is ignored until it
                // completes.
                FlagClick = false;
                await Navigation.PopAsync(false);
                FlagClick = true;
            }
        }
    }
}
