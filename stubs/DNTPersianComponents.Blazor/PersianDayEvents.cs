// Stand-in for the DNTPersianComponents.Blazor package, which the NuGet registry here does not
// serve: only what the client uses.
using System.Collections.ObjectModel;

namespace DNTPersianComponents.Blazor;

/// <summary>The events of one day.</summary>
public class PersianDayEvents
{
    public PersianDay PersianDay { get; set; }
    public ReadOnlyCollection<DayEvent> DayEvents { get; set; }
}
