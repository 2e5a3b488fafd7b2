/*
 * Score label that takes ControleurPrincipal.FonteScore as its font when it is constructed.
 */
#region

using Welteria.Tools;

#endregion

namespace Ortho
{
    public class LibelleScoreOrtho : Libelle
    {
        public LibelleScoreOrtho()
        {
            Font = ControleurPrincipal.FonteScore;
        }
    }
}
