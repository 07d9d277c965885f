// The app names its strings class AppResource (from any namespace) and Resx.AppResources; both read
// the one generated from AppResource.resx.
global using AppResource = LORVORIX.MobileCustomer.Resources.AppResource;
global using AppResources = LORVORIX.MobileCustomer.Resx.AppResources;

namespace LORVORIX.MobileCustomer.Resx
{
    public class AppResources : Resources.AppResource { }
}

namespace LORVORIX.MobileCustomer.Helpers.Resx { }
