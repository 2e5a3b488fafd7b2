/*
 * Names the visual states of the month calendar header, including month-name, year and arrow
 * states.
 */
namespace CustomControls {
	public enum MonthCalendarHeaderState {
		Default,
		Active,
		MonthNameActive,
		MonthNameSelected,
		YearActive,
		YearSelected,
		ArrowActive
	}
}
