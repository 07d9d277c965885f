/*
 * Builds the list-cell template the questionnaire popup uses for free-text answers: a multi-line
 * editor, bound to each item's TextAnswer, inside a fixed-height bordered frame.
 */
using LORVORIX.MobileCustomer.CustomControl;
using LORVORIX.MobileCustomer.Helpers;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LORVORIX.MobileCustomer.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    /// <summary>
    /// แบบสอบถาม
    /// </summary>
    public partial class QuestionnairePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        private DataTemplate CreateTextAnswerTemplate()
        {
            // The factory runs once per created cell, so each cell gets its own editor and its own
            // TextChanged subscription.
            return new DataTemplate(() =>
            {
                var editor = new CustomEditor
                {
                    TextColor = Color.FromHex("#868889"),
                    StyleId = "Regular",
                    FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                    FontSize = 26,
                    MaxLength = 500,
                    PlaceholderColor = Color.FromHex("#CDD0CF"),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 0, 10, 0)
                };
                // Editor.Text binds two-way by default, so typed text is written back to the
                // item's TextAnswer.
                editor.SetBinding(Editor.TextProperty, "TextAnswer");
                // TextArea_TextChanged fires for every edit in any text cell, including text set
                // through the binding.
                editor.TextChanged += TextArea_TextChanged;
                editor.SetValue(CustomEditor.PlaceholderProperty, "ระบุข้อความได้ไม่เกิน 500 ตัวอักษร");

                // Zero padding lets the editor fill the 200-unit bordered box.
                var frame = new Frame
                {
                    HasShadow = false,
                    BorderColor = Color.DarkGray,
                    Padding = new Thickness(0),
                    HeightRequest = 200,
                    Content = editor
                };

                return new ViewCell { View = frame };
            });
        }
    }
}
