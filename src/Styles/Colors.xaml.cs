/*
 * Code-behind for a resource dictionary whose entries come from its paired XAML, compiled ahead of
 * time and kept whole by the linker.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace Dominoes_Scoring.Styles
{
    [global::Xamarin.Forms.Internals.PreserveAttribute(AllMembers = true)]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Colors: global::Xamarin.Forms.ResourceDictionary
    {
        public Colors()
        {
            // Loads the XAML entries into this dictionary.
            InitializeComponent();
        }
    }
}
