/*
 * Predicate delegate over two DateTime values.
 */
using System;

namespace Commons.Models.Scores {
	public delegate bool ComparePeriods( DateTime time1, DateTime time2 );
}
