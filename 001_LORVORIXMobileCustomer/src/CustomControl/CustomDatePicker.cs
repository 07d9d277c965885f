using System;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.CustomControl
{
    /// <summary>
    /// A date picker whose NullableDate stays null until the user picks a date.
    /// </summary>
    public class CustomDatePicker : DatePicker
    {
        public static readonly BindableProperty NullableDateProperty = BindableProperty.Create(nameof(NullableDate), typeof(DateTime?), typeof(CustomDatePicker), null, BindingMode.TwoWay);

        public DateTime? NullableDate { get => (DateTime?)GetValue(NullableDateProperty); set => SetValue(NullableDateProperty, value); }

        public CustomDatePicker()
        {
            DateSelected += (sender, e) => NullableDate = e.NewDate;
        }
    }
}
