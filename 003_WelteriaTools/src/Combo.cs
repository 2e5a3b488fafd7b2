/*
 * Extends the standard combo box with drop-down-list defaults, bulk item adding, a switch that
 * mutes selection-change notifications, and positions summed over all ancestors. Location and
 * tooltip values go through the static ToolsControle helpers. The IToolsControle members let
 * shared library code and the companion designer treat this control like the library's other
 * controls. Setting the absolute position needs a parent that also implements IToolsControle;
 * otherwise an error dialog is shown instead.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Welteria.Tools;

namespace Welteria.Tools
{
	#region class Combo
	[Designer( typeof( ComboDesigner ) )]
	public class Combo : System.Windows.Forms.ComboBox, IToolsControle
	{
		/// <summary>
		/// When true, OnSelectedIndexChanged skips the base call, so SelectedIndexChanged handlers
		/// are not raised; it starts false and stays set until the caller clears it.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool PauseOnSelectedIndexChanged { get; set; }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int X { get { return ToolsControle.GetX(this); } set { ToolsControle.SetX(this, value); } }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Y { get { return ToolsControle.GetY(this); } set { ToolsControle.SetY(this, value); } }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int XInitial { get; set; }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int YInitial { get; set; }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int WidthInitial { get; set; }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int HeightInitial { get; set; }

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsMouseHover { get; set; }

		[DefaultValue(""), Description("Bulle d'aide à afficher"), Category("Apparence")]
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string BulleTexte { get { return ToolsControle.GetBulleTexte( this ); } set { ToolsControle.SetBulleTexte( this, value ); } }

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control ParentLocationAbsolue
		{
			get
			{
				return Parent;
			}

			// Keeps the absolute position across a parent change by adding the before-minus-after
			// difference back to Location: absolute (100, 50) before and (30, 20) after shifts
			// Location by (70, 30), restoring (100, 50).
			set
			{
				Point lAncien = LocationAbsolue;
				Parent = value;
				Point lNouveau = LocationAbsolue;
				Location = new Point( Location.X + ( ( lAncien.X - lNouveau.X ) ), Location.Y + ( ( lAncien.Y - lNouveau.Y ) ) );
			}
		}

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point LocationAbsolue
		{
			// Adds the Location of every ancestor, including the top-level window's own position:
			// a combo at (10, 5) in a panel at (20, 30) on a form at (100, 100) gives (130, 135).
			get
			{
				Point lLocation = Location;
				Control lControle = Parent;
				while( lControle != null )
				{
					lLocation = new Point( lLocation.X + lControle.Location.X, lLocation.Y + lControle.Location.Y );
					lControle = lControle.Parent;
				}
				return lLocation;
			}

			set
			{
				// With no parent the value becomes Location as is; with an IToolsControle parent
				// that parent's absolute position is subtracted; otherwise Location is left
				// unchanged.
				if( Parent == null )
				{
					Location = value;
				}
				else
				{
					if( Parent is IToolsControle )
					{
						Location = new Point( value.X - ((IToolsControle)Parent).LocationAbsolue.X, value.Y - ((IToolsControle)Parent).LocationAbsolue.Y );
					}
					else
					{
						Dialogue.Erreur( "Le parent n'étant pas IToolsControle, la position absolue ne peut pas être modifiée." );
					}
				}
			}
		}

		public Combo() : base()
		{
			PauseOnSelectedIndexChanged = false;
			InitializeComponent();
		}

		/// <summary>
		/// DropDownList limits the value to existing items, so no free text can be typed; 15 rows
		/// show before the list scrolls.
		/// </summary>
		void InitializeComponent()
		{
			MaxDropDownItems = 15;
			DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public void AjouterLignes( params object[] objets )
		{
			foreach( object lObjet in objets )
			{
				Items.Add( lObjet );
			}
		}

		/// <summary>
		/// Copies the list into an object array so the params overload does the adding, in list
		/// order after existing items; an empty list adds nothing.
		/// </summary>
		public void AjouterLignes<T>( Liste<T> liste )
		{
			object[] lObjets = new object[ liste.Count ];
			for( int i = 0; i < liste.Count; i++ )
			{
				lObjets[ i ] = liste[ i ];
			}
			AjouterLignes( lObjets );
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if( !PauseOnSelectedIndexChanged )
			{
				base.OnSelectedIndexChanged( e );
			}
		}

		public override int SelectedIndex
		{
			get
			{
				return base.SelectedIndex;
			}

			set
			{
				// Any exception from the base setter, such as for an index outside the item range,
				// is discarded, so the caller gets no error.
				try
				{
					base.SelectedIndex = value;
				}
				catch
				{
				}
			}
		}
		#region IToolsControle
		/// <summary>
		/// Forwards to the inherited Control members for code holding an IToolsControle; Location
		/// is read-only through the interface.
		/// </summary>
		int IToolsControle.Width { get { return Width; } set { Width = value; } }

		int IToolsControle.Height { get { return Height; } set { Height = value; } }

		bool IToolsControle.Visible { get { return Visible; } set { Visible = value; } }

		Point IToolsControle.Location { get { return Location; } }

		Control.ControlCollection IToolsControle.Controls { get { return Controls; } }

		event EventHandler IToolsControle.MouseEnter { add { MouseEnter += value; } remove { MouseEnter -= value; } }

		event EventHandler IToolsControle.MouseLeave { add { MouseLeave += value; } remove { MouseLeave -= value; } }
		#endregion IToolsControle
	}
	#endregion class Combo

	#region class ComboDesigner
	public class ComboDesigner : ControlDesigner
	{
		/// <summary>
		/// Builds a new collection on each read; Combo implements IToolsControle, so the cast
		/// yields the control itself.
		/// </summary>
		public override DesignerActionListCollection ActionLists
		{
			get
			{
				return
					new DesignerActionListCollection() { new ComboDesignerActionList( Control as IToolsControle ) };
			}
		}
	}
	#endregion ComboDesigner

	#region class ComboDesignerActionList
	public class ComboDesignerActionList : ToolsDesignerActionList
	{
		public ComboDesignerActionList(IToolsControle component)
			: base( component )
		{
		}
	}
	#endregion class ComboDesignerActionList

}
