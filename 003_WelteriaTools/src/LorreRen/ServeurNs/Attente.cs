/*
 * Shows a temporary banner over a control. Debuter adds a grey label across the control and
 * repaints it at once, Afficher swaps the text, and Terminer removes it. Dispose calls Terminer
 * and then disposes the label.
 */
using System.Windows.Forms;
using System;
using Welteria.Tools;
using System.Drawing;
namespace LorreRen.ServeurNs
{
    public class Attente : IDisposable
    {
        private Libelle _libelle;
        private Control _control;

        public void Dispose()
        {
            Terminer();
            if (_libelle != null)
            {
                _libelle.Dispose();
                _libelle = null;
            }
        }

        /// <summary>
        /// With this constructor, Debuter must run before Afficher, because the label is created
        /// only there.
        /// </summary>
        public Attente() 
        {
        }

        public Attente(Control control, string message)
        {
            Debuter(control, message);
        }

        public void Debuter(Control control, string message)
        {
            _control = control;
            // The banner is 60 pixels high and centred vertically, so a control 400 high gives Top
            // 170. The left and right anchors stretch it with the control's width.
            _libelle = new Libelle { Left = 0, Top = (control.Height / 2) - 30, Height = 60, Width = control.Width, Font = new Font("Arial", 14, FontStyle.Bold), Anchor = AnchorStyles.Left | AnchorStyles.Right, BackColor = Color.DarkGray, ForeColor = Color.White, Text = message, TextAlign = ContentAlignment.MiddleCenter };
            _control.Controls.Add(_libelle);
            _libelle.BringToFront();
            // Refresh paints straight away instead of waiting for the next paint message.
            _libelle.Refresh();
        }

        public void Afficher(string message)
        {
            _libelle.Text = message;
            _libelle.Refresh();
        }

        public void Terminer()
        {
            // Nothing was added if Debuter never ran.
            if (_control == null) return;
            _control.Controls.Remove(_libelle);
        }
    }
}
