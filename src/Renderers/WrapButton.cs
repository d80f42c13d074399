/*
 * Declares a Button subtype that adds no members, so it behaves as a plain Button.
 */
using Xamarin.Forms;
namespace Dominoes_Scoring.Renderers
{
    public class WrapButton : Button
    {
        public WrapButton()
        {
        }
    }
}
