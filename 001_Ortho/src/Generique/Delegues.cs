/*
 * Callback signatures for sending a text with an email address, and for checking a Joueur or
 * ListeMots against an original.
 */
using Ortho.Metier;

namespace Ortho.Generique
{
    public delegate void EnvoyerCommentaireDelegate(string email, string texte);
    public delegate bool VerifierJoueurDelegate(Joueur joueurOriginal, Joueur joueurAVerifier);
    public delegate bool VerifierListeMotsDelegate(ListeMots listeMotsOriginale, ListeMots listeMotsAVerifier);
}
