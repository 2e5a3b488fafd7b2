/*
 * Editing control of the grid's date cells (CelluleDate): a SaisieDate that the grid hosts while a
 * cell is edited. Value carries the cell's nullable date in and out; each change of the text marks
 * the cell as changed for the grid.
 */
using System;
using System.Windows.Forms;

namespace Welteria.Tools
{
	public class CelluleSaisieDate : SaisieDate, IDataGridViewEditingControl
	{
		#region Attributs

		private bool _valeurModifiee;

		#endregion

		#region Propriétés

		/// <summary>Date de la cellule, null si aucune</summary>
		public DateTime? Value
		{
			get { return Valeur; }
			set { Valeur = value; }
		}

		#endregion

		#region IDataGridViewEditingControl

		public DataGridView EditingControlDataGridView { get; set; }

		public object EditingControlFormattedValue
		{
			get { return Text; }
			set { Text = value as string ?? string.Empty; }
		}

		public int EditingControlRowIndex { get; set; }

		public bool EditingControlValueChanged
		{
			get { return _valeurModifiee; }
			set { _valeurModifiee = value; }
		}

		public Cursor EditingPanelCursor { get { return base.Cursor; } }

		public bool RepositionEditingControlOnValueChange { get { return false; } }

		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			Font = dataGridViewCellStyle.Font;
			ForeColor = dataGridViewCellStyle.ForeColor;
			BackColor = dataGridViewCellStyle.BackColor;
		}

		/// <summary>Les flèches et début/fin restent à la saisie, les autres touches vont à la grille</summary>
		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.Delete:
					return true;
				default:
					return !dataGridViewWantsInputKey;
			}
		}

		public void PrepareEditingControlForEdit(bool selectAll)
		{
			if (selectAll) SelectAll();
			else Select(TextLength, 0);
		}

		#endregion

		#region Evènements surchargés

		protected override void OnTextChanged(EventArgs e)
		{
			_valeurModifiee = true;
			if (EditingControlDataGridView != null) EditingControlDataGridView.NotifyCurrentCellDirty(true);
			base.OnTextChanged(e);
		}

		#endregion
	}
}
