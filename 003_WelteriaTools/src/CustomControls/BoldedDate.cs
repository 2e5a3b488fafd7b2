/*
 * Pairs a date with its category; IsEmpty is true when the category is empty or the date is
 * DateTime.MinValue, the value a default DateTime holds.
 */
namespace CustomControls
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// A date shown in bold, together with its category.
    /// </summary>
    public struct BoldedDate
    {
        public BoldedDateCategory Category { get; set;}

        public DateTime Value { get; set;}

        // Determine whether the type is empty.
        public Boolean IsEmpty
        {
            get
            {
                return this.Category.IsEmpty || this.Value == DateTime.MinValue;
            }
        }
    }
}
