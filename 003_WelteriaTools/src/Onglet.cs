/*
 * Onglet is a tab control with the same IToolsControle plumbing as the other tool controls.
 * Coordinates and the tooltip go through ToolsControle, InitInitial stores the starting geometry
 * in the Initial properties, and the absolute-position properties add up Location along the parent
 * chain. The explicit interface members expose the inherited size, visibility, location, child
 * collection and mouse events.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace Welteria.Tools
{
	/// <summary>
	/// Onglet
	/// </summary>
	public class Onglet : TabControl, IToolsControle
	{
		#region Propriétés
		
		#region IToolsControle Members

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int X
		{
			get { return ToolsControle.GetX(this); }
			set { ToolsControle.SetX(this, value); }
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Y
		{
			get { return ToolsControle.GetY(this); }
			set { ToolsControle.SetY(this, value); }
		}

		/// <summary>
		/// Set by InitInitial from Location.X; hidden from the designer and not serialized.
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

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsMouseHover { get; set; }

		[Category("Apparence")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Bulle d'aide à afficher")]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DefaultValue("")]
		public string BulleTexte
		{
			get { return ToolsControle.GetBulleTexte(this); }
			// Words are joined with spaces, and a line break is inserted once a line's word
			// lengths pass 50.
			set { ToolsControle.SetBulleTexte(this, value); }
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control ParentLocationAbsolue
		{
			get { return Parent; }
			set
			{
				Point avant = LocationAbsolue;
				Parent = value;

				Point apres = LocationAbsolue;
				// Reparenting keeps the absolute position by adding (before − after) to Location.
				// For example, before (60,40) and after (90,70) moves Location by (−30,−30).
				Location = new Point(Location.X + (avant.X - apres.X), Location.Y + (avant.Y - apres.Y));
			}
		}

		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point LocationAbsolue
		{
			get
			{
				Point p = this.Location;

				// The sum includes the Location of every ancestor, the top-level one as well.
				for (Control c = Parent; c != null; c = c.Parent)
				{
					p = new Point(p.X + c.Location.X, p.Y + c.Location.Y);
				}

				return p;
			}
			set
			{
				if (Parent == null)
				{
					Location = value;
				}
				else if (Parent is IToolsControle)
				{
					// Valid only when the parent reports its own absolute position through
					// IToolsControle. The result is value minus that position.
					Location = new Point(value.X - (Parent as IToolsControle).LocationAbsolue.X, value.Y - (Parent as IToolsControle).LocationAbsolue.Y);
				}
				else
				{
					Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
				}
			}
		}
		#endregion

		#endregion

		#region Constructeurs

		/// <summary>
		/// Constructeur
		/// </summary>
		public Onglet()
		{
		}
		#endregion

		#region IToolsControle Members

		int IToolsControle.Width
		{
			get { return Width; }
			set { Width = value; }
		}

		int IToolsControle.Height
		{
			get { return Height; }
			set { Height = value; }
		}

		bool IToolsControle.Visible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		Point IToolsControle.Location
		{
			get { return Location; }
		}

		/// <summary>
		/// InitInitial loops over this collection, so any child control that implements
		/// IToolsControle is initialised along with the tab control.
		/// </summary>
		Control.ControlCollection IToolsControle.Controls
		{
			get { return Controls; }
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

	}
}
