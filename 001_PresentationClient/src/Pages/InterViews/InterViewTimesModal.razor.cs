/*
 * A parent component drives this modal. Open shows it and clears any earlier error, and
 * GetInterViews loads one day's free times into times. Choosing a time books it through
 * SelectInterViewDateAsync. A booking that succeeds hides the modal and raises OnTimeSelected so
 * the parent can react; a failed one keeps the modal open with the server's title in error.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Presentation.Client.Infrastructure.Managers.Booth;
using Shared.Resources;
using Shared.Responses.Exhibition.Time;

namespace Presentation.Client.Pages.InterViews
{
    /// <summary>The free interview times of one day; picking one books it for the user's booth.</summary>
    public partial class InterViewTimesModal
    {
        [Inject] private IBoothManager _boothManager { get; set; }
        [Inject] private IStringLocalizer<CMSResource> CMSLoc { get; set; }

        [Parameter] public EventCallback OnTimeSelected { get; set; }

        private bool show;
        private string date;
        private string error;
        private List<TimeResponse> times;

        public void Open()
        {
            show = true;
            error = null;
            StateHasChanged();
        }

        /// <summary>Loads the free times of a day given as yyyy/MM/dd.</summary>
        public async void GetInterViews(string dateString)
        {
            date = dateString;
            // times is null only while a load is pending.
            times = null;
            var result = await _boothManager.GetInterViewDatesWithDateAsync(dateString);
            // After loading, times is never null. It is empty when the call fails or the server
            // sends no freeTimes, for example {"freeTimes":null}.
            times = result.Succeeded ? result.Data.freeTimes ?? new() : new();
            error = result.Succeeded ? null : result.Title;
            StateHasChanged();
        }

        private async Task Select(int id)
        {
            var result = await _boothManager.SelectInterViewDateAsync(id);
            if (result.Succeeded)
            {
                show = false;
                await OnTimeSelected.InvokeAsync();
            }
            else
            {
                error = result.Title;
            }
        }
    }
}
