// Stand-in for the DNTPersianComponents.Blazor package, which the NuGet registry here does not
// serve: only what the client uses.
namespace DNTPersianComponents.Blazor;

/// <summary>The Persian month whose events the calendar asks for.</summary>
public class EventDate
{
    public int PersianYear { get; set; }
    public int PersianMonth { get; set; }
}
