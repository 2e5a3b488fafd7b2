/*
 * Names a kind of bolded date (holiday, appointment...); a category without a name is empty, and
 * two categories with the same name, ignoring case, are the same.
 */
namespace CustomControls
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// The category of a bolded date.
    /// </summary>
    public struct BoldedDateCategory
    {
        public BoldedDateCategory(string name)
            : this()
        {
            this.Name = name;
        }

        public string Name { get; set; }

        // A category without a name is empty.
        public bool IsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(this.Name);
            }
        }

        public override bool Equals(object obj)
        {
            return obj is BoldedDateCategory && string.Compare(this.Name, ((BoldedDateCategory)obj).Name, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public override int GetHashCode()
        {
            return (this.Name ?? string.Empty).ToUpperInvariant().GetHashCode();
        }
    }
}
