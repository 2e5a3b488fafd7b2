using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Manina.Windows.Forms;

namespace Welteria.Tools
{
	/// <summary>
	/// Contrôle affichant une liste d'images
	/// </summary>
	[Designer(typeof(Welteria.Tools.ListeImageDesigner))]
	public class ListeImage : ImageListView, IToolsControle
	{

		#region Implémentation de IToolsControles
		/// <summary>
		/// BulleTexte à afficher
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(""), Category("Apparence"), Description("Bulle d'aide à afficher")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string BulleTexte
		{
			get { return ToolsControle.GetBulleTexte<ListeImage>(this); }
			set { ToolsControle.SetBulleTexte<ListeImage>(this, value); }
		}

		/// <summary>
		/// X, En mode Design
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int X
		{
			get { return Welteria.Tools.ToolsControle.GetX(this); }
			set { Welteria.Tools.ToolsControle.SetX(this, value); }
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Y
		{
			get { return Welteria.Tools.ToolsControle.GetY(this); }
			set { Welteria.Tools.ToolsControle.SetY(this, value); }
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int XInitial { get; set; }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int YInitial { get; set; }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int WidthInitial { get; set; }
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int HeightInitial { get; set; }

		int IToolsControle.Width { get { return this.Width; } set { this.Width = value; } }
		int IToolsControle.Height { get { return this.Height; } set { this.Height = value; } }

		bool IToolsControle.Visible { get { return this.Visible; } set { this.Visible = value; } }

		Point IToolsControle.Location { get { return this.Location; } }
		Control.ControlCollection IToolsControle.Controls { get { return this.Controls; } }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsMouseHover { get; set; }
		event System.EventHandler IToolsControle.MouseEnter { add { this.MouseEnter += value; } remove { this.MouseEnter -= value; } }
		event System.EventHandler IToolsControle.MouseLeave { add { this.MouseLeave += value; } remove { this.MouseLeave -= value; } }

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point LocationAbsolue
		{
			get
			{
				Point point = this.Location;
				for (Control parent = this.Parent; parent != null; parent = parent.Parent)
				{
					point = new Point(
						point.X + parent.Location.X,
						point.Y + parent.Location.Y);
				}
				return point;
			}
			set
			{
				if (this.Parent == null) { this.Location = value; return; }
				if (this.Parent is IToolsControle)
				{
					this.Location = new Point(value.X - (this.Parent as IToolsControle).LocationAbsolue.X, value.Y - (this.Parent as IToolsControle).LocationAbsolue.Y);
					return;
				}
				else { Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée."); }
			}
		}
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control ParentLocationAbsolue
		{
			get
			{
				return this.Parent;
			}
			set
			{
				Point p = LocationAbsolue;
				this.Parent = value;
				Point np = LocationAbsolue;

				this.Location = new Point(Location.X + p.X - np.X, Location.Y + p.Y - np.Y);
			}
		}

		#endregion
		//------------------------------------------------------------------------------

		public bool PauseOnSelectionChanged { get; set; }

		/// <summary>
		/// Constructeur par défaut
		/// </summary>
		public ListeImage()
		{
			InitializeComponent();

			this.PauseOnSelectionChanged = false;
		}

		/// <summary>
		/// Evénement de sélection de changé.
		/// </summary>
		/// <param name="e">Arguments de l'événement syautre.</param>
		/// <remarks>
		///		L'événement n'est transmis que si PauseOnSelectionChanged est faux,
		///		ce qui permet de le suspendre pendant la mise à jour des données.
		/// </remarks>
		protected override void OnSelectionChanged(EventArgs e)
		{
			if (this.PauseOnSelectionChanged == false)
				base.OnSelectionChanged(e);
		}


		//--------------------------------------------------------------------------
		#region SelectedIndex, SelectedObject
		/// <summary>
		/// Propriété pour l'élément sélectionné.
		/// </summary>
		/// <value>Index de l'élement sélectionné.</value>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get
			{
				return (this.SelectedItems.Count >= 1) ? this.SelectedItems[0].Index : -1;
			}
			set
			{
				if (value < 0 || value >= this.Items.Count) return;

				this.ClearSelection();

				this.Items[value].Selected = true;
				this.EnsureVisible(this.Items[value].Index);
			}
		}

		/// <summary>
		/// Propriété pour la source de l'élément sélectionné.
		/// </summary>
		/// <value>Source de l'élément sélectionné.</value>
		/// <remarks>
		///		Tant que la liste sera en affichage virtuel, elle sera la seule de connaître
		///		l'élément de la source. Il faut donc un accès.
		/// </remarks>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Object SelectedObject
		{
			get
			{
				int i = this.SelectedIndex;
				if (i < 0) return (null);

				ImageListViewItem v = this.Items[i];
				return (v.VirtualItemKey);
			}
			set
			{
				for (int i = 0; i < this.Items.Count; i++)
				{
					if (this.Items[i].VirtualItemKey.Equals(value))
					{
						this.SelectedIndex = i;
					}
				}
			}
		}

		#endregion
		//--------------------------------------------------------------------------
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.AllowColumnResize = false;
			this.ErrorImage = Welteria.Tools.Properties.Resources.listeVignettes_ErrorImage;

			this.ResumeLayout(false);
		}
		//--------------------------------------------------------------------------
		/// <summary>
		/// Objet lié à une case de la liste
		/// </summary>
		/// <param name="index">Index de l'élément</param>
		/// <returns>Object lié de l'élément sélectionnée ou null si index non valide</returns>
		public Object DataBoundItem(int index)
		{
			if(index>=0 && index<this.Items.Count) return this.Items[index].VirtualItemKey;
			return null;
		}
	}




	/// <summary>
	/// Designeur de <see cref="Welteria.Tools.ListeImage"/>
	/// </summary>
	public class ListeImageDesigner : System.Windows.Forms.Design.ControlDesigner
	{
		/// <summary>
		/// Redéfinition des propriétés visibles en Design
		/// </summary>
		/// <param name="properties">Propriétés par défaut</param>
		protected override void PostFilterProperties(System.Collections.IDictionary properties)
		{
			base.PostFilterProperties(properties);

			properties.Remove("ErrorImage");
		}
	}
}
