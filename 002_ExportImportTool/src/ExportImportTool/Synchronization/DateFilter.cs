/*
 * Describes a day range whose bounds are widened to whole days when read. A new filter spans the
 * last 30 days up to now.
 */
using System;

namespace ExportImportTool.Synchronization
{
    public class DateFilter
    {
        const int defaultPeriodInDays = -30;

        private DateTime fromDate;
        private DateTime toDate;

        public DateFilter()
        {
            fromDate = DateTime.Now.AddDays(defaultPeriodInDays);
            toDate = DateTime.Now;
        }

        public bool IsValid()
        {
            // Compares the raw stored values, not the widened ones, so 09:00 and 17:00 on the same
            // day count as valid.
            return fromDate < toDate;
        }

        public DateTime FromDate
        {
            get { return fromDate.Date + new TimeSpan(0, 0, 0); }
            set { fromDate = value; }
        }

        public DateTime ToDate
        {
            get { return toDate.Date + new TimeSpan(23, 59, 59); }
            set { toDate = value; }
        }
    }
}
