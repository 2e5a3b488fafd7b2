/*
 * Draws a borderless window whose background comes from a nine-part image and whose title is
 * painted by hand, cut to fit. Holding the left button anywhere on the window drags it, and when
 * the inherited Redimensionnable flag is set, 8-pixel edges and corners report resize codes to the
 * system. The image and margins are plain properties read by the ExtensionGraphics painting helper
 * through INinePatchable. Composited painting is enabled outside design mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welteria.Tools;

namespace Welteria.Tools
{
	/// <summary>
	/// Fenêtre dont les contours sont dessinés à partir d'une image en neuf parties
	/// </summary>
	public class FenNinePatch : Fenetre, INinePatchable
	{
		#region Propriétés
		private const int	WS_EX_COMPOSITED	= 0x02000000;
		private const int	WM_NCHITTEST		= 0x84;

		private Point		_sourisPosition;
		#endregion Propriétés

		#region Propriétés
		public virtual bool NinePatchCentre { get; set; }

		public virtual Image NinePatchImage { get; set; }

		public virtual int NinePatchTopMargin { get; set; }

		public virtual int NinePatchBottomMargin { get; set; }

		public virtual int NinePatchLeftMargin { get; set; }

		public virtual int NinePatchRightMargin { get; set; }

		/// <summary>
		/// Position du titre sur la fenetre
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Browsable( true )]
		public virtual Point TitreLocation { get; set; }

		/// <summary>
		/// Indique si le titre en relief, c'est à dire qu'il est translaté d'un pixel vers la bas droite et est blanc.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		[Browsable( true )]
		[DefaultValue( false )]
		public virtual bool TitreRelief { get; set; }

		/// <summary>
		/// Texte du titre de la fenetre
		/// </summary>
		[Browsable( true )]
		public virtual string TitreText
		{
			get
			{
				return Text;
			}

			set
			{
				Text = value;
				// Needed because the title is drawn by the Paint handler, not by a system frame.
				Invalidate();
			}
		}
		
		/// <summary>
		/// Police du titre de la fenetre
		/// </summary>
		[Browsable( true )]
		public virtual Font TitreFont { get; set; }

		#endregion Propriétés

		#region constructeur

		public FenNinePatch()
		{
			_sourisPosition				= Point.Empty;
			InitializeComponent();
	
			TitreFont					= new Font( "Microsoft Sans Serif", 10, FontStyle.Regular );
			TitreLocation				= new Point( 13, 13 );
			TitreRelief					= false;
			FormBorderStyle				= FormBorderStyle.None;
			NinePatchCentre				= false;
			NinePatchImage				= null;
			NinePatchTopMargin			= 0;
			NinePatchBottomMargin		= 0;
			NinePatchLeftMargin			= 0;
			NinePatchRightMargin		= 0;

			SetStyle( ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );

			// MouseDown keeps the cursor's client position; MouseMove then places the window so
			// that point stays under the screen cursor, which matches because border style None
			// puts the client origin at the window origin.
			MouseDown += new MouseEventHandler( ( sender, e ) =>
			{
				_sourisPosition = e.Location;
			} );
			MouseMove += new MouseEventHandler( ( sender, e ) =>
			{
				if( e.Button == MouseButtons.Left )
				{
					Location = new Point( Control.MousePosition.X - _sourisPosition.X, Control.MousePosition.Y - _sourisPosition.Y );
				}
			} );
			Paint += new PaintEventHandler( ( sender, e ) =>
			{
				Graphics lGraphics = e.Graphics;
				ExtensionGraphics.RemplirAvecNinePatch( lGraphics, this, 1, BoutonEtat.Repos );
				// Drops the last character until the title fits in the width minus its X offset
				// and 50 pixels, then trims it and adds "..."; a 400-pixel window with X = 13
				// gives a limit of 337, and an empty string ends the loop.
				int lLimiteLargeur		= Width - TitreLocation.X - 50;
				string lTexte			= Text;

				while( lGraphics.MeasureString( lTexte, TitreFont ).Width > lLimiteLargeur && lTexte != string.Empty )
				{
					lTexte					= lTexte.Gauche( lTexte.Length - 1 );
				}
				if( lTexte != Text )
				{
					lTexte					= lTexte.Trim() + "...";
				}

				// ombre
				if( TitreRelief )
				{
					// Drawn first so the normal text lands over this white copy.
					lGraphics.DrawString( lTexte, TitreFont, new SolidBrush( Color.White ), TitreLocation.X + 1, TitreLocation.Y + 1 );
				}

				// normal
				lGraphics.DrawString( lTexte, TitreFont, new SolidBrush( ForeColor ), TitreLocation.X, TitreLocation.Y );
			} );
		}

		private void InitializeComponent()
		{
			this.ClientSize = new System.Drawing.Size( 400, 300 );
			this.Name = "FenNinePatch";
		}
		#endregion

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams lParametres = base.CreateParams;

				if( DesignMode )
				{
					return lParametres;
				}

				lParametres.ExStyle |= WS_EX_COMPOSITED;
				return lParametres;
			}
		}


		[System.Diagnostics.DebuggerStepThrough()]
		protected override void WndProc( ref System.Windows.Forms.Message m )
		{
			// The base result stays unless the point falls in an edge band below.
			base.WndProc( ref m );

			if( DesignMode )
			{
				return;
			}

			if( Redimensionnable )
			{
				if( m.Msg == WM_NCHITTEST )
				{
					// LParam holds the screen point, X in the low word and Y in the high word;
					// values above short.MaxValue are turned negative, as on screens left of or
					// above the primary one.
					int lX = m.LParam.ToInt32() & 0xFFFF;
					int lY = (int)( ( m.LParam.ToInt32() & 0xFFFF0000 ) >> 16 );
					if( lX > short.MaxValue )
					{
						lX -= 0xFFFF;
					}
					if( lY > short.MaxValue )
					{
						lY -= 0xFFFF;
					}
					Point lPoint = PointToClient( new Point( lX, lY ) );
					// The top band picks a left-corner, right-corner or middle code, and
					// IsMirrored swaps the two corner codes; the bottom band follows the same
					// scheme.
					if( lPoint.Y <= 8 )
					{
						if( lPoint.X <= 8 )
						{
							m.Result = (System.IntPtr)( IsMirrored ? 14 : 13 );
						}
						else if
						   ( lPoint.X >= ( ClientSize.Width - 8 ) )
						{
							m.Result = (System.IntPtr)( IsMirrored ? 13 : 14 );
						}
						else
						{
							m.Result = (System.IntPtr)12;
						}
					}
					else if
					   ( lPoint.Y <= ClientSize.Height && lPoint.Y >= ( ClientSize.Height - 8 ) )
					{
						if
						   ( lPoint.X <= 8 )
						{
							m.Result = (System.IntPtr)( IsMirrored ? 17 : 16 );
						}
						else if
						   ( lPoint.X >= ( ClientSize.Width - 8 ) )
						{
							m.Result = (System.IntPtr)( IsMirrored ? 16 : 17 );
						}
						else
						{
							m.Result = (System.IntPtr)15;
						}
					}
					else if
					   ( lPoint.X <= ClientSize.Width && lPoint.X >= ( ClientSize.Width - 8 ) )
					{
						// Side bands are tested after top and bottom, so corners keep the corner
						// codes.
						m.Result = (System.IntPtr)( IsMirrored ? 10 : 11 );
					}
					else if
					   ( lPoint.X <= 8 )
					{
						m.Result = (System.IntPtr)( IsMirrored ? 11 : 10 );
					}
				}
			}
		}

		#region INinePatchable
		int INinePatchable.Width { get { return Width; } set { Width = value; } }

		int INinePatchable.Height { get { return Height; } set { Height = value; } }
		#endregion INinePatchable
	}
}
