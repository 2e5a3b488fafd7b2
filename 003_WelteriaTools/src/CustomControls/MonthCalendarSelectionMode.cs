/*
 * Names how the calendar extends a selection: by day, week, month or manually.
 */
namespace CustomControls {
	public enum MonthCalendarSelectionMode {
		Day,
		WorkWeek,
		FullWeek,
		Month,
		Manual
	}
}
