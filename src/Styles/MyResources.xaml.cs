/*
 * Code-behind for a second resource dictionary that loads its entries from its own compiled XAML
 * when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Styles
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MyResources: global::Xamarin.Forms.ResourceDictionary
    {
        public MyResources()
        {
            InitializeComponent();
        }
    }
}
