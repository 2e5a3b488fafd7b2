/*
 * Print preview window of Impression: shows the pages of the print document, and from its tool bar
 * goes from page to page, prints the document on the printer or exports it to a PDF file through
 * the Impression that laid it out.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Welteria.Tools
{
	/// <summary>
	/// Shows the PrintDocument in a preview control that fills the window beneath a tool bar. The
	/// print and PDF buttons call back into the Impression that laid the document out, each
	/// flipping one flag on it for the length of the call. A finally block restores the flag even
	/// when Imprimer throws. Both page buttons share one handler that moves the first page shown.
	/// Impression must be set before the print or PDF button is clicked.
	/// </summary>
	public class FenApercu : Fenetre
	{
		#region Attributs

		private PrintPreviewControl apercu;
		private ToolStrip barreOutils;
		private ToolStripButton boutonImprimer;
		private ToolStripButton boutonPdf;
		private ToolStripButton boutonPagePrecedente;
		private ToolStripButton boutonPageSuivante;
		private ToolStripLabel libellePage;
		private ToolStripButton boutonFermer;

		#endregion

		#region Propriétés

		/// <summary>Document à prévisualiser</summary>
		public PrintDocument Document
		{
			get { return apercu.Document; }
			set { apercu.Document = value; }
		}

		/// <summary>Impression qui a préparé le document, pour l'imprimer ou l'exporter en PDF</summary>
		public Impression Impression { get; set; }

		#endregion

		#region Constructeur

		public FenApercu()
		{
			InitializeComponent();
			Redimensionnable = true;
			StartPosition = FormStartPosition.CenterScreen;
		}

		#endregion

		#region Evènements

		private void boutonImprimer_Click(object sender, EventArgs e)
		{
			Impression.Apercu = false;
			try
			{
				Impression.Imprimer();
			}
			finally
			{
				Impression.Apercu = true;
			}
		}

		private void boutonPdf_Click(object sender, EventArgs e)
		{
			Impression.Pdf = true;
			try
			{
				Impression.Imprimer();
			}
			finally
			{
				Impression.Pdf = false;
			}
		}

		private void boutonPage_Click(object sender, EventArgs e)
		{
			// The sender tells the direction, and the result is clamped at 0: from StartPage 0,
			// "<" gives Max(0, -1) = 0, so the label stays "Page 1".
			apercu.StartPage = Math.Max(0, apercu.StartPage + (sender == boutonPageSuivante ? 1 : -1));
			// StartPage counts from 0, while the label counts from 1.
			libellePage.Text = "Page " + (apercu.StartPage + 1);
		}

		#endregion

		#region Code généré par Windows Form Designer

		private void InitializeComponent()
		{
			this.apercu = new System.Windows.Forms.PrintPreviewControl();
			this.barreOutils = new System.Windows.Forms.ToolStrip();
			this.boutonImprimer = new System.Windows.Forms.ToolStripButton();
			this.boutonPdf = new System.Windows.Forms.ToolStripButton();
			this.boutonPagePrecedente = new System.Windows.Forms.ToolStripButton();
			this.libellePage = new System.Windows.Forms.ToolStripLabel();
			this.boutonPageSuivante = new System.Windows.Forms.ToolStripButton();
			this.boutonFermer = new System.Windows.Forms.ToolStripButton();
			this.barreOutils.SuspendLayout();
			this.SuspendLayout();
			// 
			// barreOutils
			// 
			this.barreOutils.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.boutonImprimer, this.boutonPdf, this.boutonPagePrecedente, this.libellePage, this.boutonPageSuivante, this.boutonFermer});
			this.barreOutils.Name = "barreOutils";
			this.barreOutils.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			// 
			// boutonImprimer
			// 
			this.boutonImprimer.Name = "boutonImprimer";
			this.boutonImprimer.Text = "Imprimer";
			this.boutonImprimer.Click += new System.EventHandler(this.boutonImprimer_Click);
			// 
			// boutonPdf
			// 
			this.boutonPdf.Name = "boutonPdf";
			this.boutonPdf.Image = Welteria.Tools.Properties.Resources.pdf_16x16;
			this.boutonPdf.Text = "PDF";
			this.boutonPdf.Click += new System.EventHandler(this.boutonPdf_Click);
			// 
			// boutonPagePrecedente
			// 
			this.boutonPagePrecedente.Name = "boutonPagePrecedente";
			this.boutonPagePrecedente.Text = "<";
			this.boutonPagePrecedente.Click += new System.EventHandler(this.boutonPage_Click);
			// 
			// libellePage
			// 
			this.libellePage.Name = "libellePage";
			this.libellePage.Text = "Page 1";
			// 
			// boutonPageSuivante
			// 
			this.boutonPageSuivante.Name = "boutonPageSuivante";
			this.boutonPageSuivante.Text = ">";
			this.boutonPageSuivante.Click += new System.EventHandler(this.boutonPage_Click);
			// 
			// boutonFermer
			// 
			this.boutonFermer.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.boutonFermer.Name = "boutonFermer";
			this.boutonFermer.Text = "Fermer";
			this.boutonFermer.Click += (sender, e) => Fermer();
			// 
			// apercu
			// 
			this.apercu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.apercu.Name = "apercu";
			this.apercu.UseAntiAlias = true;
			// 
			// FenApercu
			// 
			this.ClientSize = new System.Drawing.Size(700, 900);
			this.Controls.Add(this.apercu);
			this.Controls.Add(this.barreOutils);
			this.Name = "FenApercu";
			this.Text = "Aperçu avant impression";
			this.barreOutils.ResumeLayout(false);
			this.barreOutils.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
