/*
 * Display settings: a dark-mode flag and a language code string.
 */
namespace Presentation.Client.Infrastructure.Settings
{
    public class Preference
    {
        public bool IsDarkMode { get; set; }
        public string LanguageCode { get; set; }
    }
}
