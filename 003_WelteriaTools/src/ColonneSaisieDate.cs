/*
 * Defines a grid column whose cells are CelluleDate, created from a CelluleDate template and
 * rejecting templates whose type fails the assignability check below.
 */
using System;
using System.Windows.Forms;

namespace Welteria.Tools
{
	public class ColonneSaisieDate : DataGridViewColumn
	{
		public ColonneSaisieDate() : base(new CelluleDate())
		{
		}

		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// Ensure that the cell used for the template is a CelluleDate.
				if (value != null &&
					!typeof(CelluleDate).IsAssignableFrom(value.GetType()))
				{
					throw new InvalidCastException("Must be a CelluleDate");
				}
				base.CellTemplate = value;
			}
		}
	}
}
