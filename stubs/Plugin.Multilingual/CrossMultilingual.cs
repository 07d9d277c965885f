// Stand-in: Plugin.Multilingual. Lists the neutral cultures the system knows (Thai and English among them)
// and keeps the culture the app chooses.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Plugin.Multilingual.Abstractions;

namespace Plugin.Multilingual
{
    public static class CrossMultilingual
    {
        public static IMultilingual Current { get; } = new MultilingualImplementation();
    }

    sealed class MultilingualImplementation : IMultilingual
    {
        public CultureInfo CurrentCultureInfo { get; set; } = CultureInfo.CurrentUICulture;

        public List<CultureInfo> NeutralCultureInfoList =>
            CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where(c => c.Name != "").ToList();
    }
}

namespace Plugin.Multilingual.Abstractions
{
    public interface IMultilingual
    {
        CultureInfo CurrentCultureInfo { get; set; }
        List<CultureInfo> NeutralCultureInfoList { get; }
    }
}
