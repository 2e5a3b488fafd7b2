using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace Welteria.Tools
{
	/// <summary>
	/// Bouton avec image NinePatch
	/// </summary>
	public class InterrupteurBoutonNinePatch : InterrupteurBouton, INinePatchable
	{
		#region Champs
		
		private Image _ninePatchImageEnabled;
		private Image _ninePatchImageDisabled;
		#endregion

		#region Propriétés

		/// <summary>
		/// Image actuelle
		/// </summary>
		public virtual Image NinePatchImage { get; set; }

		/// <summary>
		/// Image active à 100%
		/// </summary>
		public virtual Image NinePatchImageEnabled
		{
			get { return _ninePatchImageEnabled; }
			set
			{
				_ninePatchImageEnabled = value;
			}
		}

		/// <summary>
		/// Image inactive à 50%
		/// </summary>
		public virtual Image NinePatchImageDisabled
		{
			get { return _ninePatchImageDisabled; }
			set
			{
				_ninePatchImageDisabled = value;
			}
		}

		/// <summary>
		/// Marge top de l'image
		/// </summary>
		[DefaultValue(1)]
		public virtual int NinePatchTopMargin { get; set; }

		/// <summary>
		/// Marge bottom de l'image
		/// </summary>
		[DefaultValue(1)]
		public virtual int NinePatchBottomMargin { get; set; }

		/// <summary>
		/// Marge left de l'image
		/// </summary>
		[DefaultValue(1)]
		public virtual int NinePatchLeftMargin { get; set; }

		/// <summary>
		/// Marge right de l'image
		/// </summary>
		[DefaultValue(1)]
		public virtual int NinePatchRightMargin { get; set; }

		/// <summary>
		/// Avec centre ou non
		/// </summary>
		[DefaultValue(true)]
		public virtual bool NinePatchCentre { get; set; }

		/// <summary>
		/// Largeur
		/// </summary>
		[DefaultValue(80)]
		public new int Width
		{
			get { return base.Width; }
			set { base.Width = value; }
		}

		/// <summary>
		/// Hauteur
		/// </summary>
		[DefaultValue(24)]
		public new int Height
		{
			get { return base.Height; }
			set { base.Height = value; }
		}
		#endregion

		#region Constructeurs

		/// <summary>
		/// Créé un nouveau bouton avec les images spécifiées
		/// </summary>
		/// <param name="ninePatchImageEnabled">Image active</param>
		/// <param name="ninePatchImageDisabled">Image inactive</param>
		public InterrupteurBoutonNinePatch(Image ninePatchImageEnabled, Image ninePatchImageDisabled)
		{
			SetStyle(ControlStyles.ResizeRedraw, true);
			_ninePatchImageDisabled = ninePatchImageDisabled;
			_ninePatchImageEnabled = ninePatchImageEnabled;
			InitializeComponent();
			FlatAppearance.BorderSize = 0;
			FlatStyle = FlatStyle.Flat;
			UseVisualStyleBackColor = true;
			this.Height = 24;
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

			NinePatchImage = Enabled ? NinePatchImageEnabled : NinePatchImageDisabled;
			ExtensionGraphics.RemplirAvecNinePatch(e.Graphics, this, 1, BoutonEtat.Repos);

			if (Text != null && Text != string.Empty)
			{
				e.Graphics.DrawString(Text, Font, new SolidBrush(Enabled ? ForeColor : System.Drawing.Color.Gray), 19, 5);
			}
		}
		#endregion
	}
}
