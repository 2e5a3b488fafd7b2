/*
 * Keyboard panel that paints itself entirely in WM_PAINT, using user painting.
 */
using System.Windows.Forms;

namespace Welteria.Tools.ClavierVirtuel
{
    public class PanneauClavier : Panneau
    {
        public PanneauClavier()
            : base()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
