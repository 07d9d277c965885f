/*
 * Builds the list template for free-text answers: each cell is a 200-high bordered frame around an
 * editor that binds to the row's TextAnswer and also reports every change to the page's
 * TextArea_TextChanged handler.
 */
using LORVORIX.MobileCustomer.CustomControl;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.Questionnaire
{
    public partial class QuestionnaireDetailPage : ContentPage
    {
        internal DataTemplate CreateTextAnswerTemplate()
        {
            // Passing the factory method rather than a built cell makes the template create a
            // fresh cell, and so a separate editor, for each row.
            return new DataTemplate(CreateTextAnswerCell);
        }

        private ViewCell CreateTextAnswerCell()
        {
            var editor = new CustomEditor
            {
                TextColor = Color.FromRgb(134, 136, 137),
                StyleId = "Regular",
                FontFamily = "DBHelvethaicaXv3.2.ttf#DBHelvethaicaXv3.2",
                FontSize = 26d,
                MaxLength = 500,
                PlaceholderColor = Color.FromRgb(205, 208, 207),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10d, 0d, 10d, 0d),
                BackgroundColor = Color.Transparent
            };
            // The binding sets no source, so it resolves against the cell's binding context, which
            // is the list item for that row.
            editor.SetBinding(Editor.TextProperty, new Binding("TextAnswer"));
            editor.TextChanged += TextArea_TextChanged;
            editor.SetValue(CustomEditor.PlaceholderProperty, "ระบุข้อความได้ไม่เกิน 500 ตัวอักษร");

            // With zero padding the editor sits flush against the dark-gray border.
            var frame = new Frame
            {
                HasShadow = false,
                BorderColor = Color.DarkGray,
                Padding = new Thickness(0d),
                HeightRequest = 200d,
                Content = editor
            };

            return new ViewCell
            {
                View = frame
            };
        }
    }
}
