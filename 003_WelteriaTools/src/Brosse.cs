using System.Windows.Forms;
using System.Drawing;
using System.Windows;
using Welteria.Tools;

namespace Welteria.Tools
{
    /// <summary>
    /// Brosse pour dessiner.
    /// </summary>
    public class Brosse
    {
        /// <summary>
        /// Créer une brosse avec son code couleur ARGB. Format 0xAARRVVBB (ex : 0xFF0080C0).
        /// </summary>
        /// <param name="argb">Le code ARGB de la couleur.</param>
        /// <returns>La brosse initialisée à partir du code ARGB passé en parmètre.</returns>
        public static System.Drawing.Brush DepuisArgb(uint argb)
        {
            return new System.Drawing.SolidBrush(Welteria.Tools.Couleur.DepuisArgb(argb));
        }
    }
}
