/*
 * Declares how a client Preference is set, read, changed by toggling dark mode, and changed by
 * language code; unlike the managers above, it does not extend IManager.
 */
using System.Threading.Tasks;
using Presentation.Client.Infrastructure.Settings;

namespace Presentation.Client.Infrastructure.Managers.Preferences
{
    public interface IPreferenceManager
    {
        Task SetPreference(Preference preference);

        Task<Preference> GetPreference();

        Task<bool> ToggleDarkModeAsync();

        Task ChangeLanguageAsync(string languageCode);
    }
}
