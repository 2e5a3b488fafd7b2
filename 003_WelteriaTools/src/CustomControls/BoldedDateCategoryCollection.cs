/*
 * Keeps a MonthCalendar's bolded-date categories non-empty and unique by name, and removes a
 * category's dates from the parent's BoldedDatesCollection whenever that category is removed.
 * Every removal path goes through Remove, so this cleanup always runs. These members hide the List
 * methods with new, so the checks hold only when the collection is used through this type.
 */
namespace CustomControls
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    #endregion

    public class BoldedDateCategoryCollection : List<BoldedDateCategory>
    {
        private readonly MonthCalendar parent;

        public BoldedDateCategoryCollection(MonthCalendar parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// A rejected category is dropped silently, without an exception.
        /// </summary>
        public void Add(BoldedDateCategory category)
        {
            if (!this.CanAddItem(category))
            {
                return;
            }

            base.Add(category);
        }

        /// <summary>
        /// Adds a collection of categories.
        /// </summary>
        /// <param name="types">
        /// The categories to be added.
        /// </param>
        public void AddRange(IEnumerable<BoldedDateCategory> types)
        {
            if (types == null)
            {
                return;
            }

            // Items go through Add one at a time, so a name repeated inside types is kept only at
            // its first occurrence.
            types.ToList().ForEach(this.Add);
        }

        public new bool Remove(BoldedDateCategory item)
        {
            if (base.Remove(item))
            {
                this.parent.BoldedDatesCollection.RemoveAll(d => d.Category.Equals(item));
                return true;
            }

            return false;
        }

        public new void RemoveAt(int index)
        {
            if (index < 0 || index >= this.Count)
            {
                return;
            }

            this.Remove(this[index]);
        }

        public new int RemoveAll(Predicate<BoldedDateCategory> match)
        {
            if (match == null)
            {
                return 0;
            }

            // Matches are collected first so the list is not changed while FindAll scans it; the
            // count of matches is returned.
            var temp = this.FindAll(match);
            if (temp.Count > 0)
            {
                temp.ForEach(t => this.Remove(t));
            }

            return temp.Count;
        }

        /// <summary>
        /// Out-of-range requests are ignored; the range is copied first because each Remove shifts
        /// the remaining items.
        /// </summary>
        public new void RemoveRange(int index, int count)
        {
            if (index < 0 || index + count > this.Count)
            {
                return;
            }

            var range = this.GetRange(index, count);
            range.ForEach(t => this.Remove(t));
        }

        /// <summary>
        /// Dates are cleared from the parent before the categories themselves.
        /// </summary>
        public new void Clear()
        {
            this.parent.BoldedDatesCollection.Clear();
            base.Clear();
        }

        public new void Insert(int index, BoldedDateCategory item)
        {
            if (!this.CanAddItem(item))
            {
                return;
            }

            base.Insert(index, item);
        }

        public new void InsertRange(int index, IEnumerable<BoldedDateCategory> items)
        {
            if (items == null)
            {
                return;
            }

            var enumerable = items.ToList();
            // All or nothing: if any item fails the check, or two items share a name, none is inserted.
            if (enumerable.Any(d => !this.CanAddItem(d)) ||
                enumerable.Select(d => d.Name).Distinct(StringComparer.OrdinalIgnoreCase).Count() < enumerable.Count)
            {
                return;
            }

            base.InsertRange(index, enumerable);
        }

        /// <summary>
        /// Rejects an empty category or one whose name matches an existing one ignoring case, so
        /// Holiday blocks HOLIDAY.
        /// </summary>
        private bool CanAddItem(BoldedDateCategory category)
        {
            return !category.IsEmpty && !this.Exists(t => string.Compare(category.Name, t.Name, StringComparison.OrdinalIgnoreCase) == 0);
        }
    }
}
