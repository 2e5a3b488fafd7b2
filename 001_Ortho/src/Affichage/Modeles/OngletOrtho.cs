/*
 * A tab whose Font getter always returns the shared ControleurPrincipal.Fonte16, whatever value is
 * assigned.
 */
using Welteria.Tools;
using System.Drawing;

namespace Ortho.Affichage.Modeles
{
    public partial class OngletOrtho : Welteria.Tools.Onglet
    {
        public override Font Font { get { return ControleurPrincipal.Fonte16; } }

        public OngletOrtho()
        {
            InitializeComponent();
        }
    }
}
