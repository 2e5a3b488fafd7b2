/*
 * Title label whose Font getter always returns the shared ControleurPrincipal.Fonte20, whatever
 * font is assigned to the control.
 */
#region

using System.Drawing;
using Welteria.Tools;

#endregion

namespace Ortho
{
    public class LibelleTitreOrtho : Libelle
    {
        public override Font Font
        {
            get { return ControleurPrincipal.Fonte20; }
        }

        public LibelleTitreOrtho()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
        }
    }
}
