/*
 * Sets Thai on both the multilingual plugin and AppResource, then checks that the resource
 * property and the XAML TranslateExtension give the same text. An unknown key comes back
 * unchanged.
 */
using System.Globalization;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Resources;
using Plugin.Multilingual;
using Xamarin.Forms.Xaml;
using Xunit;

namespace LORVORIX.MobileCustomer.Tests
{
    public class StringsTests
    {
        [Fact]
        public void TheXamlExtensionAndTheClassGiveTheResourceText()
        {
            // The culture is set on both objects before any text is read, so both lookups give the
            // Thai strings.
            CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo("th");
            AppResource.Culture = CrossMultilingual.Current.CurrentCultureInfo;

            Assert.Equal("ถัดไป", AppResource.LabelNext);
            Assert.Equal("ค้นหาโรงพยาบาล", ((IMarkupExtension)new TranslateExtension { Text = "LabelFindHospitalInApp" }).ProvideValue(null));
            Assert.Equal("NoSuchKey", ((IMarkupExtension)new TranslateExtension { Text = "NoSuchKey" }).ProvideValue(null));
        }
    }
}
