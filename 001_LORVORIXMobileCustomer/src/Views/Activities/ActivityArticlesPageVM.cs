/*
 * Backs a page with three navigation commands on the stack given to the constructor. Back pops the
 * current page, and the other two push a new questionnaire page or a new game page. The base is
 * given null, and Navigation is set before the commands are built, so every command acts on this
 * page's stack.
 */
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Views.Game;
using LORVORIX.MobileCustomer.Views.Questionnaire;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Activities
{
    public class ActivityArticlesPageVM : BaseViewModel
    {
        public ActivityArticlesPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand(BackCommandAsync);
            QuestionnaireCommand = new DelegateCommand(QuestionnaireCommandAsync);
            GameCommand = new DelegateCommand(GameCommandAsync);
        }

        public DelegateCommand BackCommand { get; }
        public DelegateCommand QuestionnaireCommand { get; }
        public DelegateCommand GameCommand { get; }

        private async void BackCommandAsync(object obj)
        {
            await Navigation.PopAsync();
        }

        private async void QuestionnaireCommandAsync(object obj)
        {
            await Navigation.PushAsync(new QuestionnaireAll());
        }

        private async void GameCommandAsync(object obj)
        {
            await Navigation.PushAsync(new GamePage());
        }
    }
}
