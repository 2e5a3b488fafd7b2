/*
 * Table is a read-only DataGridView, limited to one full-row selection, that also implements
 * IToolsControle for the shared position, tooltip and hover helpers. Most selection members rely
 * on SelectedIndex, which selects a row by making its first visible cell current. The row-adding
 * methods set PauseOnSelectionChanged around Rows.Add so SelectionChanged handlers stay quiet
 * until the caller asks for a selection. A CellFormatting handler blanks zero or null values in
 * numeric and decimal columns that have VideSiZero set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Welteria.Tools
{
	#region Table

	public class Table : DataGridView, IToolsControle
	{
		/// <summary>
		/// While true, OnSelectionChanged skips the base call, so no SelectionChanged handler runs;
		/// the AjouterLigne overloads set it and reset it around each Rows.Add.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool PauseOnSelectionChanged { get; set; }


		#region X, Y, xInitial, yInitial

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int X
		{
			get { return this.GetX(); }
			set { this.SetX(value); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int Y
		{
			get { return this.GetY(); }
			set { this.SetY(value); }
		}

		/// <summary>
		/// The size and position snapshots are plain auto-properties, hidden from the designer and
		/// never serialized; nothing in this class reads them.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int XInitial { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int YInitial { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int WidthInitial { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int HeightInitial { get; set; }
		#endregion


		#region Bulle d'aide, survol

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsMouseHover { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[Category("Apparence")]
		[Description("Bulle d'aide à afficher")]
		[DefaultValue("")]
		public string BulleTexte { get { return this.GetBulleTexte<Table>(); } set { this.SetBulleTexte<Table>(value); } }
		#endregion


		#region LocationAbsolue, ParentLocationAbsolue

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public Control ParentLocationAbsolue
		{
			get { return this.Parent; }
			// Reparents without moving on screen: the absolute shift caused by the new parent is
			// subtracted from Location. Example: absolute (50,40) before, (80,60) after with
			// Location (10,10), so Location becomes (-20,-10).
			set
			{
				Point ancienneLocation = this.LocationAbsolue;
				this.Parent = value;
				Point nouvelleLocation = this.LocationAbsolue;
				// Modifier la location par rapport aux changements d'absolus
				this.Location = new Point(this.Location.X + (ancienneLocation.X - nouvelleLocation.X),
										  this.Location.Y + (ancienneLocation.Y - nouvelleLocation.Y));
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public Point LocationAbsolue
		{
			// Sums the Location of each ancestor; unlike LocationEcran, it adds no border or
			// title-bar offset for a Fenetre.
			get
			{
				// Récupérer la location
				Point location = this.Location;
				// Ajouter le parent
				for (Control parent = this.Parent; parent != null; parent = parent.Parent)
				{
					location = new Point(location.X + parent.Location.X, location.Y + parent.Location.Y);
				}
				return location;
			}
			set
			{
				if (this.Parent == null)
				{
					// Pas de parent
					this.Location = value;
					return;
				}

				// Only an IToolsControle parent exposes LocationAbsolue, so the parent's absolute
				// position is subtracted; any other parent shows an error dialog and leaves
				// Location unchanged.
				if (this.Parent is IToolsControle)
				{
					// Parent IToolsControle, on enlève le parent (parent recursif)
					this.Location = new Point(value.X - (this.Parent as IToolsControle).LocationAbsolue.X,
											  value.Y - (this.Parent as IToolsControle).LocationAbsolue.Y);
				}
				else
				{
					// Le parent n'étant pas IToolsControle, on ne peut rien faire
					Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
				}
			}
		}
		#endregion


		#region Anchor

		/// <summary>
		/// Matches the anchor set in InitializeComponent, so the designer does not serialize the
		/// default all-sides anchor.
		/// </summary>
		[DefaultValue(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)]
		public override AnchorStyles Anchor { get { return base.Anchor; } set { base.Anchor = value; } }
		#endregion


		#region Selection

		/// <summary>Renvoi vrai s'il n'y a pas de ligne sélectionnée</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool SelectionAucune { get { return this.SelectedCells.Count < 1; } }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object SelectedObject
		{
			get
			{
				// Returns the bound item of the selected row, or null when no cell is selected.
				return (this.SelectionAucune ? null : this.Rows[this.SelectedIndex].DataBoundItem);
			}

			// The current row is deselected first, so a null or unmatched value leaves no row
			// selected. Matching uses reference equality with each row's DataBoundItem.
			set
			{
				// Déselection de la ligne sélectionnée
				if (this.CurrentRow != null)
				{
					this.CurrentRow.Selected = false;
				}
				// Parcourir les lignes pour trouver l'objet
				if (value != null)
				{
					foreach (DataGridViewRow row in this.Rows)
					{
						if (row.DataBoundItem == value)
						{
							this.SelectedIndex = row.Index;
							row.Selected = true;
							// Centrer la ligne
							this.FirstDisplayedScrollingRowIndex = Math.Max(0, row.Index - this.DisplayedRowCount(false) / 2);
							break;
						}
					}
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object SelectedInvokedObject
		{
			get { return this.SelectedObject; }
			// The assignment is queued with BeginInvoke and runs later on the control's thread, so
			// a read right after the set can still return the previous object.
			set { this.BeginInvoke(new MethodInvoker(() => SelectedObject = value)); }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public int SelectedIndex
		{
			// MultiSelect is false, so there is at most one selected row; -1 means none. The
			// setter ignores out-of-range values and rows with no visible cell, and with
			// FullRowSelect the current cell selects its whole row.
			get { return this.SelectedRows.Count < 1 ? -1 : this.SelectedRows[0].Index; }
			set
			{
				if (value >= 0 && value < this.Rows.Count)
				{
					foreach (DataGridViewCell cell in this.Rows[value].Cells)
					{
						if (cell.Visible)
						{
							this.CurrentCell = cell;
							break;
						}
					}
				}
			}
		}

		public DataGridViewRow SelectedRow
		{
			get
			{
				if (this.SelectedRows.Count < 1)
				{
					return null;
				}
				return this.SelectedRows[0];
			}
		}

		#endregion


		#region Evénements

		/// <summary>
		/// These explicit implementations forward IToolsControle members to the base control's own
		/// size, visibility, location, child controls and mouse events.
		/// </summary>
		int IToolsControle.Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		int IToolsControle.Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}

		bool IToolsControle.Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		Point IToolsControle.Location
		{
			get { return base.Location; }
		}

		Control.ControlCollection IToolsControle.Controls
		{
			get { return base.Controls; }
		}

		event EventHandler IToolsControle.MouseEnter
		{
			add { base.MouseEnter += value; }
			remove { base.MouseEnter -= value; }
		}

		event EventHandler IToolsControle.MouseLeave
		{
			add { base.MouseLeave += value; }
			remove { base.MouseLeave -= value; }
		}
		#endregion


		#region Evénements ScrollBars

		/// <summary>Fonction appelée pour obtenir une référence sur l'ascenseur vertical</summary>
		public ScrollBar VScrollBar { get { return base.VerticalScrollBar; } }

		/// <summary>Fonction appelée pour obtenir une référence sur l'ascenseur horizontal</summary>
		public ScrollBar HScrollBar { get { return base.HorizontalScrollBar; } }
		#endregion


		#region Constructeur

		public Table()
		{
			this.InitializeComponent();
			this.KeyDown += (sender, e) => this.TraiterTouche(e);
			// RowIndex -1 is the header row and is skipped. Format "#" renders zero as an empty
			// string; for numeric columns only int and uint zeros are blanked, for decimal columns
			// only decimal zeros, and null in both.
			this.CellFormatting += (sender, e) =>
			{
				if (e.RowIndex >= 0)
				{
					DataGridViewColumn colonne = this.Columns[e.ColumnIndex];
					if (colonne is ColonneNumerique)
					{
						if ((colonne as ColonneNumerique).VideSiZero)
						{
							if (e.Value == null ||
								(e.Value.GetType() == typeof(int) && (int)e.Value == 0) ||
								(e.Value.GetType() == typeof(uint) && (uint)e.Value == 0))
							{
								e.CellStyle.Format = "#";
							}
						}
					}
					else if (colonne is ColonneDecimal)
					{
						if ((colonne as ColonneDecimal).VideSiZero)
						{
							if (e.Value == null ||
								(e.Value.GetType() == typeof(decimal) && (decimal)e.Value == 0))
							{
								e.CellStyle.Format = "#";
							}
						}
					}
				}
			};
		}
		#endregion


		#region Initialisation

		/// <summary>
		/// AutoGenerateColumns is false, so binding a DataSource adds no columns; each column must
		/// be created explicitly.
		/// </summary>
		private void InitializeComponent()
		{
			this.PauseOnSelectionChanged = false;
			this.AllowUserToAddRows = false;
			this.AllowUserToDeleteRows = false;
			this.AllowUserToResizeColumns = false;
			this.AllowUserToResizeRows = false;
			this.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.BackgroundColor = System.Drawing.Color.White;
			this.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
			this.MultiSelect = false;
			this.ReadOnly = true;
			this.RowHeadersVisible = false;
			this.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.AutoGenerateColumns = false;
		}
		#endregion


		#region Touches, sélection

		/// <summary>Début et fin de la table par les touches Home et End</summary>
		private void TraiterTouche(KeyEventArgs e)
		{
			// On an empty table End gives -1 and Home gives 0, both ignored by the SelectedIndex
			// setter.
			if (e.KeyData == Keys.End)
			{
				this.SelectedIndex = this.Rows.Count - 1;
			}
			else if (e.KeyData == Keys.Home)
			{
				this.SelectedIndex = 0;
			}
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			if (!this.PauseOnSelectionChanged)
			{
				base.OnSelectionChanged(e);
			}
		}

		public void Deselectionner()
		{
			foreach (DataGridViewCell cell in this.SelectedCells)
			{
				cell.Selected = false;
			}
		}
		#endregion


		#region Lignes

		public void Vider()
		{
			this.Rows.Clear();
		}

		/// <summary>
		/// The row is removed before it is inserted, so nouvelIndex counts positions in the
		/// shortened list: moving row 1 to 3 among five rows leaves it at final index 3. Unlike
		/// SupprimerLigne, neither index is checked.
		/// </summary>
		public void DeplacerLigne(int ancienIndex, int nouvelIndex, bool selection = true)
		{
			DataGridViewRow ligne = this.Rows[ancienIndex];
			this.Rows.RemoveAt(ancienIndex);
			this.Rows.Insert(nouvelIndex, ligne);
			if (selection)
			{
				this.SelectedIndex = nouvelIndex;
			}
		}

		/// <summary>
		/// Out-of-range indexes are ignored, so SupprimerLigneSelect with no selection (-1) does
		/// nothing.
		/// </summary>
		public void SupprimerLigne(int index)
		{
			if (index >= 0 && index < this.Rows.Count)
			{
				this.Rows.RemoveAt(index);
			}
		}

		public void SupprimerLigneSelect()
		{
			this.SupprimerLigne(this.SelectedIndex);
		}

		public int AjouterLigne(DataGridViewRow row, bool selection = false)
		{
			// The flag is cleared before selecting, so the explicit selection below does raise
			// SelectionChanged.
			this.PauseOnSelectionChanged = true;
			int index = this.Rows.Add(row);
			this.PauseOnSelectionChanged = false;
			if (selection)
			{
				this.SelectedIndex = index;
			}
			return index;
		}

		public int AjouterLigne(object[] objets, bool selection = false)
		{
			this.PauseOnSelectionChanged = true;
			int index = 0;
			// If Rows.Add throws, its message is shown through Dialogue.Info and 0 is returned.
			try
			{
				index = this.Rows.Add(objets);
			}
			catch (Exception ex)
			{
				Dialogue.Info(ex.Message);
			}
			this.PauseOnSelectionChanged = false;
			if (selection)
			{
				this.SelectedIndex = index;
			}
			return index;
		}

		public int AjouterLigne(params object[] objets)
		{
			return this.AjouterLigne(objets, false);
		}

		public int AjouterLigneSelect(DataGridViewRow row)
		{
			return this.AjouterLigne(row, true);
		}

		public int AjouterLigneSelect(params object[] objets)
		{
			return this.AjouterLigne(objets, true);
		}

		public int AjouterLigneSelect(object[] objets, bool selection = true)
		{
			return this.AjouterLigne(objets, true);
		}

		/// <summary>
		/// Out-of-range indexes give default(T) instead of throwing; in range, the bound item is
		/// cast directly to T.
		/// </summary>
		public T DataBoundItem<T>(int index)
		{
			if (index < 0 || index >= this.Rows.Count)
			{
				return default(T);
			}
			return (T)this.Rows[index].DataBoundItem;
		}
		#endregion


		#region Recherche

		/// <summary>Sélectionne la première ligne dont la valeur de la colonne est supérieure à la valeur cherchée</summary>
		public int PositionnerAuMieux(DataGridViewColumn colonne, string cherche)
		{
			// Advances until ExtensionString.InferieurStrict(cherche, cell text) is true,
			// comparing cell values as strings through Convert.ToString.
			int index = 0;
			while (index < this.Rows.Count &&
				   !ExtensionString.InferieurStrict(cherche, Convert.ToString(this.Rows[index].Cells[colonne.Index].Value)))
			{
				index++;
			}
			// With no matching row the index equals Rows.Count and is clamped to the last row; an
			// empty table gives -1, which selects nothing and is returned.
			index = Math.Min(this.Rows.Count - 1, index);
			this.SelectedIndex = index;
			return index;
		}

		/// <summary>Renvoi l'index de la première ligne dont la valeur de la colonne est égale à la valeur, -1 sinon</summary>
		public int Chercher(DataGridViewColumn colonne, object valeur)
		{
			for (int index = 0; index < this.Rows.Count; index++)
			{
				// object.Equals needs matching types: the string "5" does not equal an int cell
				// value 5, so PositionnerExactement only finds string cells.
				if (object.Equals(valeur, this.Rows[index].Cells[colonne.Index].Value))
				{
					return index;
				}
			}
			return -1;
		}

		public int PositionnerExactement(DataGridViewColumn colonne, string valeur)
		{
			int index = this.Chercher(colonne, valeur);
			if (index >= 0)
			{
				this.SelectedIndex = index;
			}
			return index;
		}
		#endregion


		#region Colonnes

		/// <summary>Affiche les colonnes dans l'ordre donné</summary>
		public void OrdonnerColonnes(params DataGridViewColumn[] colonnes)
		{
			// Listed columns get display positions 0, 1, 2 in argument order; unlisted columns are
			// never assigned directly.
			int position = 0;
			foreach (DataGridViewColumn colonne in colonnes)
			{
				colonne.DisplayIndex = position++;
			}
		}
		#endregion
	}
	#endregion
}
