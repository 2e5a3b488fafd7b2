using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace Welteria.Tools
{
	/// <summary>
	/// Boite image NinePatch
	/// </summary>
	public class BoiteImageNinePatch : BoiteImage, INinePatchable
	{
		#region Propriétés

		/// <summary>
		/// Avec ou sans centre
		/// </summary>
		public bool NinePatchCentre { get; set; }

		/// <summary>
		/// Image du NinePatch
		/// </summary>
		public Image NinePatchImage { get; set; }

		/// <summary>
		/// Marge haute de 9Patch
		/// </summary>
		public int NinePatchTopMargin { get; set; }

		/// <summary>
		/// Marge Bas de 9Patch
		/// </summary>
		public int NinePatchBottomMargin { get; set; }

		/// <summary>
		/// Marge Gauche de 9Patch
		/// </summary>
		public int NinePatchLeftMargin { get; set; }

		/// <summary>
		/// Marge droite de 9Patch
		/// </summary>
		public int NinePatchRightMargin { get; set; }
		#endregion

		#region Constructeurs

		/// <summary>
		/// Créé un nouveau contrôle
		/// </summary>
		public BoiteImageNinePatch()
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
		}
		#endregion

		#region Méthodes

		/// <summary>
		/// Initialisation des composants
		/// </summary>
		void InitializeComponent()
		{
		}

		#endregion


		#region Evènements

		/// <summary>
		/// Evènement déclencheur du rafraichissement
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ExtensionGraphics.RemplirAvecNinePatch(e.Graphics, this, 1, BoutonEtat.Repos);
		}
		#endregion

		#region INinePatchable Members
		int INinePatchable.Width
		{
			get
			{
				return Width;
			}
			set
			{
				Width = value;
			}
		}

		int INinePatchable.Height
		{
			get
			{
				return Height;
			}
			set
			{
				Height = value;
			}
		}

		#endregion
	}

	#region Designers

	/// <summary>
	/// Designer Interrupteur
	/// </summary>
	public class InterrupteurDesigner : System.Windows.Forms.Design.ControlDesigner
	{
	}

	#endregion
}
