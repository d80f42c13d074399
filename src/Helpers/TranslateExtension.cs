/*
 * Turns the XAML Text key into a string from the embedded AppResources set, using the culture from
 * the multilingual plugin. A missing entry falls back to the key itself, and a null key gives an
 * empty string.
 */
using System;
using System.Text;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Multilingual;
using System.Resources;
using System.Globalization;
using Dominoes_Scoring.Resources;

namespace Dominoes_Scoring.Helpers
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        const string ResourceId = "Dominoes_Scoring.Resources.AppResources";

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
        return "";

      CultureInfo ci = CrossMultilingual.Current.CurrentCultureInfo;
      string translation = resmgr.Value.GetString(Text, ci);

      if (translation == null)
      {
        translation = Text; // returns the key, which GETS DISPLAYED TO THE USER
      }
      return translation;
    }

    /// <summary>
    /// Built on the first lookup and shared by every instance. ResourceId must name a resource in
    /// this assembly.
    /// </summary>
    static readonly Lazy<ResourceManager> resmgr = new Lazy<ResourceManager>(
      () => new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));
  }

}
