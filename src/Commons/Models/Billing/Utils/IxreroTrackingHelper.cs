/*
 * Accumulates payment totals per calendar day in persisted user preferences and hands each
 * finished day's total out once. AddTransationPrice adds prices to the stored day and parks the
 * previous day's total in TrackingObjectPending when the date changes. GetTrackingDayAndReset
 * returns the pending pair first, otherwise a stored day that is not today, clearing whatever it
 * returns.
 */
using System;

using System.Collections.Generic;

using Calnorex.Commons.Models.Preferences;

using Calnorex.Commons.Utils;
using Commons.Utils;

namespace Commons.Models.Billing.Utils
{
    public class IxreroTrackingHelper
    {
        public static bool TrackingDayCommited;

        public static KeyValuePair<DateTime, double>? TrackingObjectPending;
        static IxreroTrackingHelper()
        {
        }

        public static void AddTransationPrice(DateTime newTransDate, double newTransPrice)
        {
            if (UserPrefs.LastPaymentDay.Equals(DateTimeHelper.ReferenceDate) == false)
            {
                // Example: preferences hold day 1 with 5, and 3 is added on day 2, so (day 1, 5)
                // is parked as pending and day 2 is left with 3. A second day change before
                // retrieval overwrites the pending pair.
                if (TrackingDayCommited == false && DateTimeHelper.IsSameDay(newTransDate, UserPrefs.LastPaymentDay) == false)
                {
                    TrackingObjectPending = new KeyValuePair<DateTime, double>(UserPrefs.LastPaymentDay, UserPrefs.LastPaymentValue);
                    UserPrefs.LastPaymentValue = 0;

                }

                UserPrefs.LastPaymentDay = newTransDate;
                UserPrefs.LastPaymentValue += newTransPrice;
            }
            else
            {
                UserPrefs.LastPaymentDay = newTransDate;
                UserPrefs.LastPaymentValue = newTransPrice;
            }
        }

        public static KeyValuePair<DateTime, double> GetTrackingDayAndReset()
        {
            // The pair (ReferenceDate, 0) is returned when nothing is ready.
            KeyValuePair<DateTime, double> ret = new KeyValuePair<DateTime, double>(DateTimeHelper.ReferenceDate, 0);
            if (TrackingObjectPending != null)
            {
                ret = TrackingObjectPending.Value;
                TrackingObjectPending = null;
                return ret;

            }
            // Only a day that has ended is handed out, so today's total stays in preferences and
            // keeps accumulating.
            if (UserPrefs.LastPaymentDay.Equals(DateTimeHelper.ReferenceDate) == false && DateTimeHelper.IsSameDay(DateTimeHelper.Current(), UserPrefs.LastPaymentDay) == false)
            {
                ret = new KeyValuePair<DateTime, double>(UserPrefs.LastPaymentDay, UserPrefs.LastPaymentValue);

                UserPrefs.LastPaymentDay = DateTimeHelper.ReferenceDate;
                UserPrefs.LastPaymentValue = 0;
                return ret;

            }

            return ret;
        }
    }
}
