/*
 * Arguments of the date picker's ValueChanged event: the date that was chosen.
 */
namespace CustomControls
{
    #region Using Directives

    using System;

    #endregion

    public class CheckDateEventArgs : EventArgs
    {
        public CheckDateEventArgs(DateTime date)
        {
            this.Date = date;
        }

        public DateTime Date { get; private set; }
    }
}
