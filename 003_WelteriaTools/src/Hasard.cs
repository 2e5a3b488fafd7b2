/*
 * Produces random values, all drawn from one Random created in the static constructor. Entier
 * returns integers with an inclusive upper bound, and the other methods build on it. They pick an
 * array element, a random string from selectable character sets, consonant-vowel syllables, name
 * fields from fixed lists, or a past date.
 */
namespace Welteria.Tools {
    using System;

    public static class Hasard {
        private static Random _random ;

        static Hasard(){
            _random = new Random();
        }

        public static int Entier(int borneMini, int borneMaxi) {
            try {
                // Random.Next excludes its upper bound, so +1 makes borneMaxi reachable: Entier(1,
                // 6) returns 1 to 6. If borneMini exceeds borneMaxi + 1, or the +1 overflows at
                // int.MaxValue, the exception is caught and borneMini is returned.
                return _random.Next(borneMini, borneMaxi + 1);
            } catch {
                return borneMini;
            }
        }

        public static int Entier(int borneMaxi) {
            try {
                // Entier(-1) calls Next(0, 0) and returns 0. Any smaller bound makes Next throw,
                // and the catch returns 1.
                return _random.Next(0, borneMaxi + 1);
            } catch {
                return 1;
            }
        }

        public static float Float() {
            // Next(1000000000) gives 0 to 999999999, and that integer is scaled down by 10^9 in
            // float arithmetic.
            return ((float)_random.Next(1000000000)) / 1000000000;
        }

        public static object Parmi(object[] objets) {
            if ((objets == null) || (objets.Length == 0)) {
                return null;
            }
            // Entier's inclusive bound makes every index from 0 to Length - 1 reachable.
            return objets[Entier(0, objets.Length - 1)];
        }

        /// <summary>
        /// type is a bit mask: 1 adds lowercase, 2 adds uppercase and 4 adds digits; the default 7
        /// uses all three. The sets leave out i, l and o; I, O and S; and 0 and 1.
        /// </summary>
        public static string ChaineAleatoire(int taille, int type = 7) {
            string s = string.Empty;
            if ((type & 1) > 0) {
                s += "abcdefghjkmnpqrstuvwxyz";
            }
            if ((type & 2) > 0) {
                s += "ABCDEFGHJKLMNPQRTUVWXYZ";
            }
            if ((type & 4) > 0) {
                s += "23456789";
            }
            // If type has none of the three bits, s is empty and this is -1. Entier(0, -1) then
            // returns 0, and s[0] throws as soon as taille is above zero.
            int iLenght = s.Length - 1;
            string retour = string.Empty;
            for (int i = 0; i < taille; i++) {
                retour += s[Entier(0, iLenght)];
            }
            return retour;
        }

        public static string ChaineAleatoireSyllabes(int nombre) {
            string consonnes = "bcdfghjklmnpqrstvwxz";
            string voyelles = "aeiouy";
            string nom = string.Empty;
            for (int i = 0; i < nombre; i++) {
                // The bounds 19 and 5 match the 20 consonants and 6 vowels, so every syllable is
                // one consonant followed by one vowel: nombre = 3 gives six letters.
                nom += consonnes[Hasard.Entier(0, 19)];
                nom += voyelles[Hasard.Entier(0, 5)];
            }
            return nom;
        }

        /// <summary>
        /// type 1 builds an identifier of longueur characters. Types 2, 3 and 4 draw pieces from
        /// comma-separated lists, and any other type returns an empty string.
        /// </summary>
        public static string ChampAleatoireNom(int type, int longueur = 0) {
            string chaine = string.Empty;
            string s;
            int[] tableauProbabilites = new int[10];
            int i;
            string[] tableau;
            int nb;
            int iNb;
            string complement = string.Empty;
            // Each entry is the percent chance that round i adds a piece. Entier(100) returns 0 to
            // 100, so 100 always passes and 50 passes for 51 of the 101 values.
            tableauProbabilites[0] = 100;

            switch (type) {
                case 1: // identifiant
                    s = "abcdefghjkmnpqrstuvwxyzABCDEFGHJKLMNPQRTUVWXYZ23456789";
                    for (i = 0; i < longueur; i++) {
                        // Entier(s.Length - 1) returns an index from 0 to Length - 1.
                        chaine += s[Hasard.Entier(s.Length - 1)];
                    }
                    return chaine;
                case 2: // nom
                    s = "ala,an,ba,bon,ca,cre,de,du,di,en,fi,fon,ga,ho,lo,la,jean,ki,lan,le,mi,mon,no,ni,or,pin,quo,ran,ro,saint,sun,tin,un,vi,wa,xa,yan,zim";
                    // Three rounds: the first two always add a syllable and the third adds one
                    // about half the time, so a name has two or three syllables.
                    nb = 3;
                    tableauProbabilites[1] = 100;
                    tableauProbabilites[2] = 50;
                    break;
                case 3: // prénom
                    s = "antoine,alexis,alain,bruno,baptiste,benoît,damien,enzo,eugène,françois,gaëtan,hugo,henri,jacques,léo,louis,lucas,laurent,matheo,mathis,maurice,maxime,nathan,noah,nicolas,olivier,paul,rené,romain,raphaël,stéphane,théo,thierry,thomas,vincent,walter,yanis,yannick";
                    nb = 1;
                    complement = "-";
                    break;
                case 4: // prénom féminin
                    s = "alice,aline,agathe,auriane,astrid,amanda,anne,agnès,béatrice,brigitte,bianca,brenda,candice,carole,chloé,charlotte,constance,carmen,claudia,christelle,clara,charlène,carine,diane,denise,estelle,emmanuelle,emma,émilie,élodie,eugénie,fanny,françoise,francine,gaëlle,geneviève,gertrude,gwen,isabelle,jeanne,jocelyne,laurence,mylène,mathilde,nicole,pauline,patricia,sophie,sylvie,valérie,vanessa";
                    nb = 1;
                    complement = "-";
                    break;
                default:
                    return string.Empty;
            }
            tableau = s.SepareeParVirgule();
            iNb = tableau.Length;
            for (i = 0; i < nb; i++) {
                if (Entier(100) <= tableauProbabilites[i]) {
                    // The separator goes only before pieces from round index 2 onward.
                    chaine += (i > 1 ? complement : string.Empty) + tableau[Entier(iNb - 1)];
                }
            }
            return chaine;
        }

        /// <summary>
        /// renvoie une date située entre 10 ans et 100 ans avant aujourd'hui
        /// </summary>
        /// <returns>date</returns>
        public static System.DateTime DateDeNaissance() {
            // Entier(32850) gives 0 to 32850 days, and adding 3650 gives 3650 to 36500 days back,
            // which is 10 to 100 years of 365 days.
            return DateHeure.Maintenant.AddDays(-(Hasard.Entier(32850) + 3650));
        }
    }
}
