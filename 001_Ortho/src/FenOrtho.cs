/*
 * Base of every window of the program: a toolkit window that carries the program's icon.
 */
using Ortho.Properties;

namespace Ortho
{
    public class FenOrtho : Welteria.Tools.Fenetre
    {
        #region Constructeur

        public FenOrtho()
        {
            Icon = Resources.ortho;
        }

        #endregion
    }
}
