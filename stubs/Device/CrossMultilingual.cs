// Stand-in for the language plugin (not served): the device culture is this machine's UI culture,
// and the current culture is whatever the app last set.
using System.Globalization;

namespace Plugin.Multilingual
{
    public class CrossMultilingual
    {
        public static CrossMultilingual Current { get; } = new CrossMultilingual();

        public CultureInfo DeviceCultureInfo => CultureInfo.CurrentUICulture;

        public CultureInfo CurrentCultureInfo { get; set; } = CultureInfo.CurrentUICulture;
    }
}
