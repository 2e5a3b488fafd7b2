/*
 * The month calendar shown by the date picker: Windows Forms' own month calendar, one date selected
 * at a time, whose bolded dates are kept as BoldedDatesCollection, each with its category, and shown
 * bold whenever the calendar becomes visible.
 */
namespace CustomControls
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;

    #endregion

    public class MonthCalendar : System.Windows.Forms.MonthCalendar
    {
        public MonthCalendar()
        {
            this.MaxSelectionCount = 1;
            this.BoldedDatesCollection = new List<BoldedDate>();
        }

        /// <summary>
        /// The dates shown in bold, with their categories.
        /// </summary>
        public List<BoldedDate> BoldedDatesCollection { get; private set; }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            if (this.Visible)
            {
                this.BoldedDates = this.BoldedDatesCollection.Select(d => d.Value).ToArray();
            }

            base.OnVisibleChanged(e);
        }
    }
}
