using System.Globalization;

namespace Presentation.Client.Helpers
{
    public class DateTimeHelper
    {
        /// <summary>The date in the Persian (Shamsi) calendar, as yyyy/MM/dd.</summary>
        public static string ConvertToShamsiDate(DateTime date)
        {
            var calendar = new PersianCalendar();
            return $"{calendar.GetYear(date):0000}/{calendar.GetMonth(date):00}/{calendar.GetDayOfMonth(date):00}";
        }
    }
}
