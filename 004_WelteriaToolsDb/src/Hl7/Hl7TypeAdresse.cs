/*
 * Holds a fixed catalogue of address types and translates between their short text codes and the
 * CodeStandard enum. The static constructor parses the embedded DATA text once into TypesAdresses,
 * one TypeAdresse per line, and every lookup method then searches that shared list. The
 * code-to-enum mapping lives in the TypeAdresse.CodeStandard property, so TrouverParCodeStandard
 * and ObtenirCodeStandard depend on its switch staying in step with DATA. Code lookups are exact,
 * case-sensitive string comparisons.
 */
namespace Welteria.Tools.Db.Hl7
{
    /// <summary>
    /// Hl7TypeAdresse
    /// </summary>
    public static class Hl7TypeAdresse
    {
        #region Constantes

        /// <summary>
        /// Each CRLF-separated line is code;English label;French label, and the TypeAdresse
        /// constructor reads the fields in that order. Every code listed here has a matching case
        /// in TypeAdresse.CodeStandard; a new line without one would still load but would report
        /// Inconnu.
        /// </summary>
        private const string DATA =
            "B;Firm/Business;Société\r\n" +
            "BA;Bad address;Mauvaise adresse\r\n" +
            "BDL;Birth delivery location (address where birth occurred);Adresse de naissance\r\n" +
            "BI;Billing Address;Adresse de facturation\r\n" +
            "BR;Residence at birth (home address at time of birth);Adresse de domicile à la naissance\r\n" +
            "C;Current Or Temporary;Actuelle ou temporaire\r\n" +
            "F;Country Of Origin;Pays d'origine\r\n" +
            "H;Home;Domicile\r\n" +
            "L;Legal Address;Adresse légale\r\n" +
            "M;Mailing;Postale\r\n" +
            "N;Birth (nee) (birth address, not otherwise specified);Naissance\r\n" +
            "O;Office/Business;Professionnelle\r\n" +
            "P;Permanent;Permanente\r\n" +
            "RH;Registry home (Refers to the information system, typically managed by a public health agency, that stores patient information such as immunization histories or cancer data, regardless of where the patient obtains services);Adresse enregistrée\r\n" +
            "S;Service Location;Localisation\r\n" +
            "SH;Shipping Address;Adresse de livraison\r\n" +
            "V;Vacation;Vacances";

        #endregion

        #region Propriétés

        /// <summary>
        /// Filled once by the static constructor in DATA order; the Find-based lookups return the
        /// first matching entry in that order.
        /// </summary>
        public static Liste<TypeAdresse> TypesAdresses { get; private set; }

        /// <summary>
        /// Looked up again on every read: it finds the entry whose code maps to Domicile, which is
        /// the H line.
        /// </summary>
        public static TypeAdresse Domicile
        {
            get { return TrouverParCodeStandard(CodeStandard.Domicile); }
        }

        #endregion

        #region Constructeurs

        /// <summary>
        /// Runs once, before the first use of any member, so TypesAdresses is already populated
        /// whenever a lookup runs.
        /// </summary>
        static Hl7TypeAdresse()
        {
            TypesAdresses = new Liste<TypeAdresse>();
            foreach (string ligne in DATA.SepareeParSautDeLigne())
                TypesAdresses.Add(new TypeAdresse(ligne));
        }

        #endregion

        #region Méthodes [statiques]

        public static TypeAdresse TrouverParCode(string code)
        {
            // string.Equals compares ordinally and case-sensitively: "H" finds the home entry, "h"
            // finds nothing, and a null code matches no entry.
            return TypesAdresses.Find(x => x.Code.Equals(code));
        }

        public static TypeAdresse TrouverParCodeStandard(CodeStandard codeStandard)
        {
            // Matches on the value derived from each entry's Code, not on a stored field; because
            // every line in DATA maps to a real value, asking for Inconnu finds no entry.
            return TypesAdresses.Find(x => x.CodeStandard.Equals(codeStandard));
        }

        public static CodeStandard ObtenirCodeStandard(string code)
        {
            TypeAdresse typeAdresse = TrouverParCode(code);
            // A code missing from the list falls back to Inconnu, e.g. "X" gives Inconnu while
            // "SH" gives AdresseDeLivraison.
            return typeAdresse != null ? typeAdresse.CodeStandard : CodeStandard.Inconnu;
        }

        #endregion

        #region Types internes

        public class TypeAdresse
        {
            #region Propriétés

            public string Code { get; private set; }

            public string Libelle { get; private set; }

            public string LibelleOriginal { get; private set; }

            /// <summary>
            /// Not stored: it is recomputed from Code on every read, and writing it rewrites Code,
            /// so the two cannot disagree.
            /// </summary>
            public CodeStandard CodeStandard
            {
                get
                {
                    switch(Code)
                    {
                        case "B": return CodeStandard.Societe;
                        case "BA": return CodeStandard.MauvaiseAdresse;
                        case "BDL": return CodeStandard.AdresseDeNaissanceLieu;
                        case "BI": return CodeStandard.AdresseFacturation;
                        case "BR": return CodeStandard.AdresseDeNaissanceDomicile;
                        case "C": return CodeStandard.AdresseCouranteOuTemporaire;
                        case "F": return CodeStandard.PaysOrigine;
                        case "H": return CodeStandard.Domicile;
                        case "L": return CodeStandard.AdresseLegale;
                        case "M": return CodeStandard.AdressePostale;
                        case "N": return CodeStandard.AdresseDeNaissanceNonSpecifiee;
                        case "O": return CodeStandard.Professionnelle;
                        case "P": return CodeStandard.Permanente;
                        case "RH": return CodeStandard.AdresseEnregistree;
                        case "S": return CodeStandard.Localisation;
                        case "SH": return CodeStandard.AdresseDeLivraison;
                        case "V": return CodeStandard.Vacances;

                        // Any code not listed above, including an empty one, reads back as
                        // Inconnu.
                        default: return CodeStandard.Inconnu;
                    }
                }
                set
                {
                    switch(value)
                    {
                        case CodeStandard.Societe: Code = "B"; break;
                        case CodeStandard.MauvaiseAdresse: Code = "BA"; break;
                        case CodeStandard.AdresseDeNaissanceLieu: Code = "BDL"; break;
                        case CodeStandard.AdresseFacturation: Code = "BI"; break;
                        case CodeStandard.AdresseDeNaissanceDomicile: Code = "BR"; break;
                        case CodeStandard.AdresseCouranteOuTemporaire: Code = "C"; break;
                        case CodeStandard.PaysOrigine: Code = "F"; break;
                        case CodeStandard.Domicile: Code = "H"; break;
                        case CodeStandard.AdresseLegale: Code = "L"; break;
                        case CodeStandard.AdressePostale: Code = "M"; break;
                        case CodeStandard.AdresseDeNaissanceNonSpecifiee: Code = "N"; break;
                        case CodeStandard.Professionnelle: Code = "O"; break;
                        case CodeStandard.Permanente: Code = "P"; break;
                        case CodeStandard.AdresseEnregistree: Code = "RH"; break;
                        case CodeStandard.Localisation: Code = "S"; break;
                        case CodeStandard.AdresseDeLivraison: Code = "SH"; break;
                        case CodeStandard.Vacances: Code = "V"; break;

                        // Inconnu and any unlisted value clear the code to an empty string, which
                        // then reads back as Inconnu.
                        default: Code = string.Empty; break;
                    }
                }
            }

            #endregion

            #region Constructeurs

            /// <summary>
            /// Expects at least three ;-separated values: the second is the English label kept as
            /// LibelleOriginal and the third the French one used as Libelle. If the split yields
            /// fewer than three values, the array indexing throws.
            /// </summary>
            public TypeAdresse(string data)
            {
                string[] valeurs = data.SepareePar(";");
                Code = valeurs[0];
                LibelleOriginal = valeurs[1];
                Libelle = valeurs[2];
            }

            #endregion
        }

        /// <summary>
        /// Inconnu is declared first, so it is the enum's default value 0 and the fallback used by
        /// the lookups and the getter.
        /// </summary>
        public enum CodeStandard
        {
            Inconnu, Societe, MauvaiseAdresse, AdresseDeNaissanceLieu, AdresseFacturation, AdresseDeNaissanceDomicile, AdresseCouranteOuTemporaire,
            PaysOrigine, Domicile, AdresseLegale, AdressePostale, AdresseDeNaissanceNonSpecifiee, Professionnelle, Permanente, AdresseEnregistree,
            Localisation, AdresseDeLivraison, Vacances
        }

        #endregion
    }
}
