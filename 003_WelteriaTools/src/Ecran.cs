/*
 * Lists the connected screens and maximizes a window on the one chosen by index.
 */
using System.Windows.Forms;

///////////////////////////////////////////////////////////////////////////////////////////////////

namespace Welteria.Tools
{
    public class Ecran
    {
        public static Screen[] Lister()
        {
            return Screen.AllScreens;
        }

        public static int Nombre
        {
            get { return Screen.AllScreens.Length; }
        }

        public static void Maximiser(Form fenetre, int numero)
        {
            // An index outside the screen list is ignored.
            if ((numero < 0) || (numero >= Ecran.Nombre))
                return;

            var ecran = Screen.AllScreens[numero];
            var location = fenetre.Location;
            // The window is first moved to the screen's top-left corner so that maximizing fills
            // that screen.
            location.X = ecran.Bounds.X;
            location.Y = ecran.Bounds.Y;
            fenetre.Location = location;
            fenetre.WindowState = FormWindowState.Maximized;
        }
    }
}
