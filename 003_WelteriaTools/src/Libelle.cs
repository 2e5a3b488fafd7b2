/*
 * A Label that can draw its text rotated by Angle degrees and that exposes the IToolsControle
 * positioning members. X, Y and BulleTexte are handed to the static ToolsControle helpers.
 * LocationAbsolue and ParentLocationAbsolue convert between parent-relative coordinates and
 * coordinates summed over every ancestor. When Angle is not zero, OnPaint replaces the Label
 * drawing with a rotated DrawString and offsets the rotated text's bounding box to follow
 * TextAlign.
 */
#region using

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Welteria.Tools
{
	[Designer(typeof (LibelleDesigner))]
	public class Libelle : Label, IToolsControle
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
				// Reparenting keeps the absolute position: it is read before and after the change,
				// and Location is shifted by the difference. Example: with (50,30) before and
				// (10,10) after, Location moves by (+40,+20).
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
				// Adds the Location of each ancestor, up to and including the topmost one.
				for (var parent = Parent; parent != null; parent = parent.Parent)
					pos = new Point(pos.X + parent.Location.X, pos.Y + parent.Location.Y);
				return pos;
			}
			set
			{
				// Without a parent, absolute and relative positions are the same. Otherwise the
				// parent must expose its own LocationAbsolue through IToolsControle. Any other
				// parent only brings up an error dialog, and Location is left unchanged.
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

		#region Text

		public override string Text
		{
			get { return base.Text; }
			set { base.Text = value.Replace("\t", "    "); }
		}

		#endregion

		#region Angle

		/// <summary>
		/// Degrees, clockwise as Graphics.RotateTransform applies them; 0 keeps the standard Label
		/// painting, and negative or larger values are accepted.
		/// </summary>
		[DefaultValue(0), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		 Category("Apparence"), Description("Angle de rotation"), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public int Angle { get; set; }

		#endregion

		#region Constructeurs

		public Libelle()
		{
			InitializeComponent();
		}

		#endregion

		private void InitializeComponent()
		{
			SuspendLayout();
			TabIndex = 0;
			TabStop = false;
			BackColor = Color.Transparent;
			ResumeLayout(false);

			Angle = 0;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (Angle == 0)
				base.OnPaint(e);
			else
			{
				var gr = e.Graphics;
				// ReSharper disable PossibleNullReferenceException
				var size = gr.MeasureString(Text, Font, Parent.Width);
				// ReSharper restore PossibleNullReferenceException	

				var ang = (Angle % 360 + 360) % 360;

				// hp and wp are the horizontal extents of the text rectangle's height and width
				// sides after rotation; hl and wl are their vertical extents. s1 and s2 are the
				// rotated box's full width and height.
				var rAng = System.Math.PI * ang / 180.0;
				var height = System.Math.Abs(System.Math.Sin(rAng));
				var width = System.Math.Abs(System.Math.Cos(rAng));
				var hp = System.Math.Ceiling(size.Height * height);
				var wp = System.Math.Ceiling(size.Width * width);
				var hl = System.Math.Ceiling(size.Width * height);
				var wl = System.Math.Ceiling(size.Height * width);
				var s1 = hp + wp;
				var s2 = hl + wl;
				double xk = 0;
				double yk = 0;

				// Rotation pivots on the text's top-left corner and pushes part of the text into
				// negative coordinates. For each quadrant, xk and yk shift the drawing so the
				// rotated box starts at (0,0). For 0..89° the bottom-left corner lands at x =
				// -height·sin, hence xk = hp.
				switch (ang / 90)
				{
					case 0:
						xk = hp;
						break;
					case 1:
						xk = s1;
						yk = wl;
						break;
					case 2:
						xk = wp;
						yk = s2;
						break;
					default:
						yk = hl;
						break;
				}

				double dx = 0;
				double dy = 0;
				// Offsets use the rotated box size. For a middle alignment with Height 100 and a
				// box 40 high, dy = (100 - 40) / 2 = 30; top and left alignments keep 0.
				if (TextAlign.Dans(ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight))
					dy = Height - (size.Width * height + size.Height * width);
				else if (TextAlign.Dans(ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight))
					dy = (Height - (size.Width * height + size.Height * width)) / 2;
				
				if (TextAlign.Dans(ContentAlignment.TopRight, ContentAlignment.MiddleRight, ContentAlignment.BottomRight))
					dx = Width - (size.Width * width + size.Height * height);
				else if (TextAlign.Dans(ContentAlignment.TopCenter, ContentAlignment.MiddleCenter, ContentAlignment.BottomCenter))
					dx = (Width - (size.Width * width + size.Height * height)) / 2;

				// The offset is truncated to whole pixels before translating, and the rotation
				// then turns around that translated origin.
				gr.TranslateTransform((float) (int) (xk + dx), (float) (int) (yk + dy));
				gr.RotateTransform(Angle);

				using (Brush brush = new SolidBrush(ForeColor))
					gr.DrawString(Text, Font, brush, 0, 0);
			}
		}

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

		event System.EventHandler IToolsControle.MouseEnter
		{
			add { MouseEnter += value; }
			remove { MouseEnter -= value; }
		}

		event System.EventHandler IToolsControle.MouseLeave
		{
			add { MouseLeave += value; }
			remove { MouseLeave -= value; }
		}
	}
}
