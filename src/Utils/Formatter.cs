using System;

namespace SpaceBuilder.Utils
{
    public static class Formatter
    {
        public static string FormatDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd");
        }

        /// <summary>Today's and yesterday's dates by name, with the time; older ones as a date and time.</summary>
        public static string FormatFriendlyDate(DateTime date)
        {
            if (date.Date == DateTime.Today)
                return "今天 " + date.ToString("HH:mm");
            if (date.Date == DateTime.Today.AddDays(-1))
                return "昨天 " + date.ToString("HH:mm");
            return date.ToString("yyyy-MM-dd HH:mm");
        }
    }
}
