/*
 * Pairs a display name with a short name for one language.
 */
namespace Dominoes_Scoring.Models
{
    public class Language
    {
        public string DisplayName { get; set; }
        public string ShortName { get; set; }       
    }
}
