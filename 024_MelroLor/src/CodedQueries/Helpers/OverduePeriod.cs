/*
 * Defines four fixed overdue age bands in days and turns a band into a date window counted back
 * from an as-at date; only the 0 to 30 band has WriteAllToThisPeriod set.
 */
using System;
using System.Collections.Generic;

namespace MelroLor.CodedQueries.Helpers
{
    class OverduePeriod
    {
        private int _fromDaysOld;
        private int _toDaysOld;

        /// <summary>
        /// Static and shared by all callers; the bands cover contiguous whole-day ranges, and the
        /// last one is open-ended through int.MaxValue.
        /// </summary>
        private static IEnumerable<OverduePeriod> _periods = new List<OverduePeriod>
        {
            new OverduePeriod("Over0", "Overdue 0 to 30", 0, 30, writeAllToThisPeriod: true),
            new OverduePeriod("Over1", "Overdue 31 to 60", 31, 60),
            new OverduePeriod("Over2", "Overdue 61 to 90", 61, 90),
            new OverduePeriod("Over3", "Overdue 91+", 91, int.MaxValue)
        };

        public static IEnumerable<OverduePeriod> GetPeriods()
        {
            return _periods;
        }

        public string PeriodId { get; private set; }
        public string Description { get; private set; }
        /// <summary>
        /// The window runs from atDate minus the upper day bound to atDate minus the lower bound,
        /// so the 31 to 60 band covers 60 days back to 31 days back. The open-ended band returns
        /// DateTime.MinValue instead, because AddDays with -int.MaxValue would fall below the
        /// DateTime range and throw.
        /// </summary>
        public DateTime GetPeriodStart(DateTime atDate)
        {
            if (_toDaysOld == int.MaxValue)
            {
                return DateTime.MinValue;
            }

            return atDate.AddDays(-_toDaysOld);
        }

        public DateTime GetPeriodEnd(DateTime atDate)
        {
            return atDate.AddDays(-_fromDaysOld);
        }

        public bool WriteAllToThisPeriod { get; private set; }

        public OverduePeriod(string periodId, string description, int fromDaysOld, int toDaysOld, bool writeAllToThisPeriod = false)
        {
            PeriodId = periodId;
            Description = description;
            _fromDaysOld = fromDaysOld;
            _toDaysOld = toDaysOld;
            WriteAllToThisPeriod = writeAllToThisPeriod;
        }
    }
}
