namespace Welteria.Tools
{
    using System.IO;

    public class FichierTemporaire : Fichier
    {
        public FichierTemporaire(string nomSousRepertoire = "") : base(string.Empty)
        {
            // Names a random, uncreated file in the given folder, or the current directory if
            // empty.
            Nom = Path.Combine(nomSousRepertoire, Path.GetRandomFileName());            
        }
    }
}
