/*
 * Keeps UI preferences as one Preference object in browser local storage under the key
 * "preference". The dark-mode and language methods each read the whole object, change one field
 * and write it all back, so the other fields are kept.
 */
using Blazored.LocalStorage;
using Presentation.Client.Infrastructure.Settings;
using System.Threading.Tasks;

namespace Presentation.Client.Infrastructure.Managers.Preferences;

public class PreferenceManager : IPreferenceManager
{
    private readonly ILocalStorageService _localStorageService;

    public PreferenceManager(ILocalStorageService localStorageService)
    {
        _localStorageService = localStorageService;
    }

    public async Task<bool> ToggleDarkModeAsync()
    {
        // If the stored value is false, it becomes true, and that value is saved and returned to
        // the caller.
        var preference = await GetPreference();
        preference.IsDarkMode = !preference.IsDarkMode;
        await SetPreference(preference);
        return preference.IsDarkMode;
    }

    public async Task ChangeLanguageAsync(string languageCode)
    {
        var preference = await GetPreference();
        preference.LanguageCode = languageCode;
        await SetPreference(preference);
    }

    public async Task<Preference> GetPreference()
    {
        // When nothing is stored under the key, a new Preference with its default values is
        // returned.
        return await _localStorageService.GetItemAsync<Preference>("preference") ?? new Preference();
    }

    public async Task SetPreference(Preference preference)
    {
        await _localStorageService.SetItemAsync("preference", preference);
    }
}
