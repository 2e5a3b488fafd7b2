/*
 * A transparent, double-buffered UserControl base that exposes the same IToolsControle positioning
 * members as Libelle and adds an optional one-pixel border. On Load, unless DesignMode is set, it
 * calls the virtual AvantAffichage hook so derived panels can prepare themselves. TraiterHotKey is
 * a further overridable hook that returns false in the base class. Dessiner draws a dashed outline
 * plus a caption giving name, location and size onto a supplied Graphics.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace Welteria.Tools
{
	[DesignerCategory("UserControl"), Designer(typeof (PanneauDesigner))]
	public class Panneau : UserControl, IToolsControle
	{
		#region X

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public int X
		{
			get { return ToolsControle.GetX(this); }
			set { ToolsControle.SetX(this, value); }
		}

		#endregion

		#region Y

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public int Y
		{
			get { return ToolsControle.GetY(this); }
			set { ToolsControle.SetY(this, value); }
		}

		#endregion

		#region XYWidthHeightInitial

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public int XInitial { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public int YInitial { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public int WidthInitial { get; set; }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public int HeightInitial { get; set; }

		#endregion

		#region IsMouseHover

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public bool IsMouseHover { get; set; }

		#endregion

		#region BulleTexte

		[DefaultValue(""), Browsable(true), EditorBrowsable(EditorBrowsableState.Always),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Category("Apparence"),
		 Description("Bulle d'aide à afficher")]
		public string BulleTexte
		{
			get { return ToolsControle.GetBulleTexte(this); }
			set { ToolsControle.SetBulleTexte(this, value); }
		}

		#endregion

		#region Parent

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control ParentLocationAbsolue
		{
			get { return Parent; }
			set
			{
				// Same rule as in Libelle: the absolute position is taken before and after
				// reparenting, and Location is shifted by the difference so the panel keeps its
				// absolute place.
				var lAbsolute = LocationAbsolue;
				Parent = value;
				var pLocationAbsolue = LocationAbsolue;
				Location = new Point(Location.X + (lAbsolute.X - pLocationAbsolue.X), Location.Y + (lAbsolute.Y - pLocationAbsolue.Y));
			}
		}

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point LocationAbsolue
		{
			get
			{
				var pos = Location;
				for (var parent = Parent; parent != null; parent = parent.Parent)
					pos = new Point(pos.X + parent.Location.X, pos.Y + parent.Location.Y);
				return pos;
			}
			set
			{
				// Converting to a parent-relative position needs the parent's absolute position
				// through IToolsControle. Any other parent gets an error dialog, and the panel
				// does not move.
				if (Parent == null)
					Location = value;
				else
				{
					// ReSharper disable once PossibleInvalidCastException
					// ReSharper disable once SuspiciousTypeConversion.Global
					var iTools = Parent as IToolsControle;
					if (iTools != null)
						Location = new Point(value.X - iTools.LocationAbsolue.X, value.Y - iTools.LocationAbsolue.Y);
					else
						Dialogue.Erreur("Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée.");
				}
			}
		}

		#endregion

		#region BordCouleur

		/// <summary>
		/// Hidden from the designer, so only code sets it. Transparent, the value set in the
		/// constructor, disables the border.
		/// </summary>
		[DefaultValue(typeof (Color), "Transparent"), Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color BordCouleur { get; set; }

		#endregion

		#region BordVisible

		/// <summary>
		/// Has an effect only once BordCouleur is not Transparent.
		/// </summary>
		[DefaultValue(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		 EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
		public bool BordVisible { get; set; }

		#endregion

		#region Constructeurs

		public Panneau()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			DoubleBuffered = true;

			InitializeComponent();

			BordCouleur = Color.Transparent;
			BordVisible = true;

			// AvantAffichage runs from each Load and is skipped while DesignMode is true.
			Load += (sender, e) =>
			{
				if (!DesignMode)
					AvantAffichage();
			};
		}

		#endregion

		#region AvantAffichage

		/// <summary>
		/// Empty hook for subclasses, called from the Load handler.
		/// </summary>
		protected virtual void AvantAffichage()
		{
		}

		#endregion

		private void InitializeComponent()
		{
			BackColor = Color.Transparent;
			Name = "Panneau";
			ResumeLayout(false);
			TabStop = true;
		}

		/// <summary>
		/// Overridable key hook; the base panel returns false for every key.
		/// </summary>
		public virtual bool TraiterHotKey(Keys key)
		{
			return false;
		}

		#region OnPaintBackground

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			// The border is drawn after the background so it sits on top. It runs to Width - 1 and
			// Height - 1 because DrawRectangle covers width + 1 pixels.
			if (BordVisible && (BordCouleur != Color.Transparent))
				using (var pen = new Pen(BordCouleur))
					e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}

		#endregion

		#region Dessiner

		internal virtual void Dessiner(Graphics graphics, string name = "")
		{
			// Shrunk by one pixel for the same DrawRectangle reason, which keeps the dashed
			// outline inside the client area.
			var rectangle = ClientRectangle;
			rectangle.Width -= 1;
			rectangle.Height -= 1;

			// An empty name falls back to the control's Name.
			if (name == string.Empty)
				name = Name;

			var texte = name + " " + Location + " " + Size;

			var font = new Font(FontFamily.GenericSansSerif, 7.0f);
			var textSize = TextRenderer.MeasureText(texte, font);

			// The outline contrasts with the background: white when BackColor brightness is below
			// 0.5, black otherwise.
			var penCernage = new Pen((BackColor.GetBrightness() < 0.5) ? Color.White : Color.Black) { DashStyle = DashStyle.Dash };
			graphics.DrawRectangle(penCernage, rectangle);


			// The caption box sits at the bottom-left corner and is sized to the measured text. It
			// is filled with a faint translucent gray, and the text is drawn 4 pixels in using a
			// more opaque gray.
			var rect = new Rectangle(0, rectangle.Height - textSize.Height, textSize.Width, textSize.Height);
			Brush brushFond = new SolidBrush(Color.FromArgb(40, 128, 128, 128));
			graphics.FillRectangle(brushFond, rect);
			brushFond = new SolidBrush(Color.FromArgb(200, 128, 128, 128));
			graphics.DrawString(texte, font, brushFond, rect.X + 4, rect.Y);
		}

		#endregion

		/// <summary>
		/// The explicit IToolsControle members forward to the inherited Control members, and
		/// Location is read-only through the interface.
		/// </summary>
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

		Control.ControlCollection IToolsControle.Controls
		{
			get { return Controls; }
		}

		event EventHandler IToolsControle.MouseEnter
		{
			add { MouseEnter += value; }
			remove { MouseEnter -= value; }
		}

		event EventHandler IToolsControle.MouseLeave
		{
			add { MouseLeave += value; }
			remove { MouseLeave -= value; }
		}
	}
}
