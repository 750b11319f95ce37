// Stand-in for the DNTPersianComponents.Blazor package, which the NuGet registry here does not
// serve: only what the client uses.
namespace DNTPersianComponents.Blazor;

/// <summary>A day of the Persian calendar.</summary>
public class PersianDay
{
    public int Year { get; set; }
    public int Month { get; set; }
    public int Day { get; set; }

    /// <summary>"yyyy/MM/dd", e.g. "1402/05/07".</summary>
    public override string ToString() => $"{Year}/{Month:00}/{Day:00}";
}
