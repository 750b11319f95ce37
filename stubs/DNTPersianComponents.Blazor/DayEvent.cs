// Stand-in for the DNTPersianComponents.Blazor package, which the NuGet registry here does not
// serve: only what the client uses.
namespace DNTPersianComponents.Blazor;

/// <summary>An event on a day: Description is the day's tooltip, CssClass its class.</summary>
public class DayEvent
{
    public string Description { get; set; }
    public string CssClass { get; set; }
}
