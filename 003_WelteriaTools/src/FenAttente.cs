/*
 * Shows a borderless waiting box that does not take focus and can disable its owner until it
 * closes. Debuter and Terminer manage one shared instance: the first Debuter creates and shows it,
 * later calls only change its text, and Terminer closes it and clears the slot so the next Debuter
 * builds a new one. The window procedure refuses mouse activation and passes activation back to
 * the window that lost it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Welteria.Tools;

namespace Welteria.Tools
{
	public class FenAttente : Fenetre
	{
		#region Propriétés

		private const int WM_ACTIVATE			= 6;
		private const int WA_INACTIVE			= 0;
		private const int WM_MOUSEACTIVATE		= 33;
		private const int MA_NOACTIVATEANDEAT	= 4;

		private static FenAttente	_fenAttente;
		private readonly	bool				_disabled;

		private System.Windows.Forms.Label labelMessage;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The setter appends "...", so "Chargement" displays as "Chargement...".
		/// </summary>
		protected string Message { get { return labelMessage.Text; } set { labelMessage.Text = value + "..."; } }
		#endregion Propriétés

		#region override

		protected override bool ShowWithoutActivation
		{
			get
			{
				return true;
			}
		}

		public override RestaurerPositionMode RestaurerPosition
		{
			get
			{
				return RestaurerPositionMode.Aucun;
			}
		}
		#endregion override

		#region Constructeur
		public FenAttente( string message, Fenetre fenMere, bool disabled = true )
		{
			InitializeComponent();
			_disabled		= disabled;

			Owner = fenMere;
			if( disabled && Owner != null )
				Owner.Enabled = false;

			StartPosition = FormStartPosition.CenterParent;
			Message				= message;

			Show();
			if( fenMere != null )
				fenMere.Focus();
			Projet.TraiterEvenements();

		}
		#endregion Constructeur

		#region methodes
		/// <summary>
		/// Clicks are swallowed without activating the box; if it is activated anyway (low word of
		/// WParam not WA_INACTIVE), LParam names the window losing activation, which is made active
		/// again.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if( m.Msg == WM_MOUSEACTIVATE )
			{
				m.Result = (IntPtr)MA_NOACTIVATEANDEAT;
				return;
			}

			if( m.Msg == WM_ACTIVATE )
			{
				if( ( (int)m.WParam & 0xFFFF ) != WA_INACTIVE )
				{
					if( m.LParam != IntPtr.Zero )
					{
						SetActiveWindow( m.LParam );
					}
					else
					{
						SetActiveWindow( IntPtr.Zero );
					}
				}
			}

			base.WndProc( ref m );
		}

		/// <summary>
		/// Re-enables the owner only if this instance disabled it, before the base close.
		/// </summary>
		public override bool Fermer()
		{
			if( _disabled && Owner != null )
				Owner.Enabled = true;

			return base.Fermer();
		}

		[DllImport("user32.dll")]
		static extern IntPtr SetActiveWindow(IntPtr handle);

		/// <summary>
		/// A later call while the box is open ignores fenMere and only replaces the message.
		/// </summary>
		public static void Debuter( string message, Fenetre fenMere )
		{
			if( _fenAttente == null )
			{
				_fenAttente = new FenAttente( message, fenMere, true );
			}
			else
			{
				_fenAttente.Message = message;
			}
		}

		public static void Terminer()
		{
			if( _fenAttente == null )
				return;

			_fenAttente.Fermer();
			_fenAttente = null;
		}
		#endregion methodes

		#region Code généré par Windows Form Designer

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();

			// labelMessage
			this.labelMessage.BackColor = Color.FromArgb( 255, 255, 232 );
			this.labelMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelMessage.Font = new System.Drawing.Font( "Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.labelMessage.Location = new System.Drawing.Point( 0, 0 );
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size( 360, 103 );
			this.labelMessage.TabIndex = 0;
			this.labelMessage.Text = "Veuillez patienter...";
			this.labelMessage.TextAlign = ContentAlignment.MiddleCenter;

			this.ClientSize = new System.Drawing.Size( 360, 103 );
			this.Controls.Add( this.labelMessage );

			this.FormBorderStyle = FormBorderStyle.None;
			this.Location = new System.Drawing.Point( 0, 0 );
			this.Name = "FenAttente";
			this.ResumeLayout( false );

		}
		#endregion Code généré par Windows Form Designer
	}
}
