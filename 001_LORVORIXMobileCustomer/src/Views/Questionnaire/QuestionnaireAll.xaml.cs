/*
 * Shows a list of survey groups and opens the one the user picks. The constructor gives the view
 * model this page's navigation and makes it the binding context. Each time the page appears,
 * surveys load first and then loyalty points are requested. Both tap handlers share the view
 * model's FlagClick as a one-at-a-time guard. They open a native detail page when a survey has no
 * URL and a web view otherwise, then send a "survey_list" event with the survey's id and names.
 */
using System;
using System.Collections.Generic;
using LORVORIX.MobileCustomer.Models;
using LORVORIX.MobileCustomer.Views.HomepageCustomer;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using ListView = Xamarin.Forms.ListView;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionnaireAll : ContentPage
    {
        protected QuestionnaireAllVM questionnaireAllVM;
        public QuestionnaireAll()
        {
            InitializeComponent();
            questionnaireAllVM = new QuestionnaireAllVM(Navigation);
            BindingContext = questionnaireAllVM;
            On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The load is awaited, so the loyalty point request only starts after it finishes;
            // that request itself is not awaited.
            await questionnaireAllVM.GetSurveyAll();
            questionnaireAllVM.GetPointLoyalty();
        }

        async void SurveyList_Tapped(object sender, EventArgs e)
        {
            try
            {
                // FlagClick is cleared before the push and set again afterwards, so a second tap
                // during the awaited push is ignored.
                if (questionnaireAllVM.FlagClick)
                {
                    questionnaireAllVM.FlagClick = false;
                    var data = (sender as Frame).BindingContext as SurveyGroupModel;
                    // A whitespace-only URL is not empty, so here it opens the web view, while the
                    // list handler sends it to the detail page.
                    if (string.IsNullOrEmpty(data.Url))
                        await Navigation.PushAsync(new QuestionnaireDetailPage(data));
                    else
                        await Navigation.PushAsync(new WebviewShowPage(data.Url, AppResource.LabelQuestionnaire));
                    
                    var dict = new Dictionary<string, string>(){
                        { "survey_id" , data.Id.ToString() },
                        { "survey_name_th" , data.NameTh },
                        { "survey_name_en" , data.NameEn }
                    };
                    questionnaireAllVM.eventTracker.SendEvent("survey_list", dict);
                    questionnaireAllVM.FlagClick = true;
                }
            }catch
            {
                // Any exception is swallowed, and the flag is restored so later taps still
                // respond.
                questionnaireAllVM.FlagClick = true;
            }
        }

        async void SurveyGroupCollectionListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (questionnaireAllVM.FlagClick)
                {
                    questionnaireAllVM.FlagClick = false;
                    var data = ((ListView)sender).SelectedItem as SurveyGroupModel;
                    if (string.IsNullOrWhiteSpace(data.Url)) 
                        await Navigation.PushAsync(new QuestionnaireDetailPage(data));
                    else
                        await Navigation.PushAsync(new WebviewShowPage(data.Url, string.Empty));
                    var dict = new Dictionary<string, string>(){
                        { "survey_id" , data.Id.ToString() },
                        { "survey_name_th" , data.NameTh },
                        { "survey_name_en" , data.NameEn }
                    };
                    questionnaireAllVM.eventTracker.SendEvent("survey_list", dict);
                    questionnaireAllVM.FlagClick = true;
                }
            }catch
            {
                questionnaireAllVM.FlagClick = true;
            }
        }
        
    }
}
