/*
 * Names the calendar regions that a hit test can report, with None for no region.
 */
namespace CustomControls {
	public enum MonthCalendarHitType {
		Day,
		Week,
		DayName,
		MonthName,
		MonthYear,
		Header,
		Arrow,
		Footer,
		Suppression,
		None
	}
}
