/*
 * Marker control placed among the buttons of a PanneauBarreBoutons. The bar reads its Type to
 * split the buttons into a left group and a right group, and it sizes and places the marker
 * itself. The marker starts hidden with a transparent background.
 */
#region using

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Welteria.Tools
{
	public class BarreBoutonsSeparateur : Control
	{
		#region Type

		[DefaultValue(BarreBoutonsSeparateurType.Normal), Browsable(true), EditorBrowsable(EditorBrowsableState.Always),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public BarreBoutonsSeparateurType Type { get; set; }

		#endregion

		#region Constructeurs

		public BarreBoutonsSeparateur()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			Type = BarreBoutonsSeparateurType.Normal;
			Width = PanneauBarreBoutons.LargeurIntervalleDefaut;
			Visible = false;
			BackColor = Color.Transparent;
		}

		#endregion

		private void InitializeComponent()
		{
			SuspendLayout();
			ResumeLayout(false);
		}
	}
}
