/*
 * Body-text label whose Font getter always returns the shared ControleurPrincipal.Fonte16. It
 * starts 48 pixels tall, with the height set while layout is suspended.
 */
#region

using System.Drawing;
using System.Drawing.Drawing2D;
using Welteria.Tools;
using Message = System.Windows.Forms.Message;

#endregion

namespace Ortho
{
    public class LibelleOrtho : Libelle
    {
        public override Font Font
        {
            get { return ControleurPrincipal.Fonte16; }
        }

        public LibelleOrtho()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            //SuspendLayout
            SuspendLayout();
            //
            // libelle
            //
            Height = 48;
            //ResumeLayout
            ResumeLayout(false);
        }
    }
}
