/*
 * Grid cell holding a nullable DateTime shown as day/month/year, edited through a
 * CelluleSaisieDate control that is loaded from the cell's value each time editing starts.
 */
using System;
using System.Windows.Forms;

namespace Welteria.Tools
{
	public class CelluleDate : DataGridViewTextBoxCell
	{
		public CelluleDate() : base()
		{
            InitializeComponent();
		}

        private void InitializeComponent()
        {
            Style.Format = "dd/MM/yyyy";
        }

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			CelluleSaisieDate c = DataGridView.EditingControl as CelluleSaisieDate;
            try
            {
                // A value that cannot be cast to DateTime? makes the editor start empty instead of
                // letting the cast exception escape.
                c.Value = (DateTime?)Value;
            }
            catch 
            {
                c.Value = null;
            }
		}

        public override Type EditType { get { return typeof(CelluleSaisieDate); } }
        public override Type ValueType { get { return typeof(DateTime?); } }
        /// <summary>
        /// Rows added through the grid's new-row line are prefilled with DateHeure.Maintenant.
        /// </summary>
        public override object DefaultNewRowValue { get { return DateHeure.Maintenant;} }
	}
}
