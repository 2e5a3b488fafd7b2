/*
 * Static helpers that turn raw text into display strings. Chaine expands its own placeholder
 * tokens and then calls string.Format; the Formater methods build a name, a grouped identifier,
 * digit-pair phone numbers and a multi-line address. The other methods filter characters, pick the
 * first non-empty string, or normalize and join string arrays. The methods share no state, and the
 * constants are character sets that can be passed to FiltrerCaracteres.
 */
namespace Welteria.Tools {
    using System.Linq;
    public class Formateur {

        // signes

        public const string MAJUSCULES = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public const string MINUSCULES = "abcdefghijklmnopqrstuvwxyz";
        public const string CHIFFRES = "0123456789";
        /// <summary>
        /// This is static readonly rather than const because its value comes from
        /// Projet.SeparateurDecimal when the type is initialized.
        /// </summary>
        public static readonly string NOMBRES = "0123456789" + Projet.SeparateurDecimal;

        // chaîne

        public static string Chaine(string chaine, params object[] parametres) {
            // The tokens are replaced before string.Format runs, so they never reach it as format
            // items. "{RC}" does not match inside "{RC2}", so the order of the replacements does
            // not matter. Any other literal brace must still be doubled for string.Format.
            return string.Format(chaine.Replace("{RC}", "\r\n").Replace("{TAB}", "\t").Replace("{RC2}", "\r\n\r\n"), parametres);
        }

        public static string FormaterNom(string nom, string prenom, bool nomPuisPrenom = true) {
            // Null inputs become empty strings before trimming, so neither part can throw here.
            nom = (nom ?? string.Empty).Trim().Majuscule();
            prenom = (prenom ?? string.Empty).Trim().MajusculeInitiale(false);
            // The space is added only when both parts are non-empty, so a surname on its own gives
            // no leading or trailing space.
            string separateur = nom == string.Empty || prenom == string.Empty ? string.Empty : " ";
            if (nomPuisPrenom) {
                return nom + separateur + prenom;
            } else {
                return prenom + separateur + nom;
            }
        }

        public static string FormaterNir(string nir) {
            // Spaces are removed first, so input that is already grouped is accepted. Any length
            // rejected by Dans(13, 15) returns an empty string.
            nir = nir.Replace(" ", string.Empty);
            if (!nir.Length.Dans(13, 15)) {
                return string.Empty;
            }
            // The first 13 characters are split into groups of 1, 2, 2, 2, 3 and 3, taken from
            // indexes 0, 1, 3, 5, 7 and 10.
            string chaine = Chaine("{0} {1} {2} {3} {4} {5}", nir.Partie(0, 1), nir.Partie(1, 2), nir.Partie(3, 2), nir.Partie(5, 2), nir.Partie(7, 3), nir.Partie(10, 3));
            if (nir.Length == 13) {
                return chaine;
            }
            // For longer input, the two characters starting at index 13 are added after " - ".
            return Chaine("{0} - {1}", chaine, nir.Partie(13, 2));
        }

        public static string FormaterTelephone(string telephone) {
            string s = string.Empty;
            bool chiffre = true;
            // Only digits are kept. The flag flips on each digit, so a space follows every second
            // digit: "01.23.45" gives "01 23 45 " with a trailing space, and "012" gives "01 2".
            foreach (char c in telephone) {
                if ((c >= '0') && (c <= '9')) {
                    s += c;
                    chiffre = !chiffre;
                    if (chiffre) {
                        s += ' ';
                    }
                }
            }
            return s;
        }

        public static string FormaterTelephones(params string[] tels) {
            string s = string.Empty;
            foreach (string tel in tels) {
                // Each number is formatted on its own and then chained to the result with " - "
                // through Plus.
                s = s.Plus(" - ", FormaterTelephone(tel));
            }
            return s;
        }

        public static string FormaterAdresse(
            string adresse1,
            string adresse2,
            string adresse3,
            string adresse4,
            string codePostal,
            string ville,
            string pays = null) {
            // Every part is made non-null and trimmed. The postal code and city are joined by a
            // space on one line, and all the lines are chained with CRLF through Plus.
            return (adresse1 ?? string.Empty).Trim().Plus("\r\n", (adresse2 ?? string.Empty).Trim(), (adresse3 ?? string.Empty).Trim(), (adresse4 ?? string.Empty).Trim(), (codePostal ?? string.Empty).Trim().Plus(" ", (ville ?? string.Empty).Trim()), (pays ?? string.Empty).Trim());
        }

        public static string FiltrerCaracteres(string chaine, string caracteresAutorises) {
            string s = string.Empty;
            foreach (char c in chaine) {
                if (caracteresAutorises.Contains(c)) {
                    s += c;
                }
            }
            return s;
        }

        public static string ChercherNonVide(params string[] chaines) {
            foreach (string chaine in chaines) {
                // The first entry that is neither null nor empty is returned, and a
                // whitespace-only string counts as non-empty. If no entry qualifies, an empty
                // string is returned.
                if ((chaine != null) && (chaine != string.Empty)) {
                    return chaine;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Entries are replaced inside the array. Arguments passed as separate values go into a
        /// temporary params array, so the caller's variables keep their null.
        /// </summary>
        public static void InitialiserChaines(params string[] chaines) {
            for (int i = 0; i < chaines.Length; i++) {
                if (chaines[i] == null) {
                    chaines[i] = string.Empty;
                }
            }
        }

        public static void Trim(params string[] chaines) {
            for (int i = 0; i < chaines.Length; i++) {
                // A null entry throws a NullReferenceException, so run InitialiserChaines on the
                // same array first. Only array entries are updated, not separately passed
                // variables.
                chaines[i] = chaines[i].Trim();
            }
        }

        public static string ChaineSeparableParSautDeLigne(params string[] chaines) {
            return string.Join("\r\n", chaines);
        }

        public static string ChaineSeparablePar(string separateur, params string[] chaines) {
            return string.Join(separateur, chaines);
        }
    }
}
