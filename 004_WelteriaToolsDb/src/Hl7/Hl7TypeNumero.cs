/*
 * Holds a fixed catalogue of telecom number types (phone, fax, email and similar) and translates
 * between their text codes and the CodeStandard enum. The static constructor parses DATA once into
 * TypesNumeros, and every lookup searches that list, with TypeNumero.CodeStandard supplying the
 * mapping between code and enum in both directions. ObtenirCodeStandard and ObtenirCode are the
 * two directions of the translation, each with its own fallback when nothing matches.
 */
namespace Welteria.Tools.Db.Hl7
{
    /// <summary>
    /// Hl7TypeNumero
    /// </summary>
    public static class Hl7TypeNumero
    {
        #region Constantes

        /// <summary>
        /// Same code;English label;French label layout per CRLF-separated line; codes vary in form,
        /// so "Internet" and "X.400" must be matched literally, dot and case included.
        /// </summary>
        private const string DATA =
            "BP;Beeper;Beeper\r\n" +
            "CP;Cellular or Mobile Phone;Téléphone portable\r\n" +
            "FX;Fax;Fax\r\n" +
            "Internet;Internet Address;Adresse email\r\n" +
            "MD;Modem;Modem\r\n" +
            "PH;Telephone;Téléphone\r\n" +
            "SAT;Satellite Phone;Téléphone satellite\r\n" +
            "TDD;Telecommunications Device for the Deaf;Dispositif de communication pour sourds et malentendants\r\n" +
            "TTY;Teletypewriter;Téléscripteur\r\n" +
            "X.400;X.400 email address;Adresse email X.400";

        #endregion

        #region Propriétés

        public static Liste<TypeNumero> TypesNumeros { get; private set; }

        #endregion

        #region Constructeurs

        /// <summary>
        /// Runs once before first use, filling TypesNumeros in DATA order so lookups return the
        /// first matching line.
        /// </summary>
        static Hl7TypeNumero()
        {
            TypesNumeros = new Liste<TypeNumero>();
            foreach(string ligne in DATA.SepareeParSautDeLigne())
                TypesNumeros.Add(new TypeNumero(ligne));
        }

        #endregion

        #region Méthodes [statiques]

        public static TypeNumero TrouverParCode(string code)
        {
            // Ordinal, case-sensitive comparison: "Internet" matches but "internet" finds nothing,
            // and a null code matches no entry.
            return TypesNumeros.Find(x => x.Code.Equals(code));
        }

        public static TypeNumero TrouverParCodeStandard(CodeStandard codeStandard)
        {
            // Since every line maps to a real value, Inconnu finds no entry here.
            return TypesNumeros.Find(x => x.CodeStandard.Equals(codeStandard));
        }

        public static CodeStandard ObtenirCodeStandard(string code)
        {
            TypeNumero typeNumero = TrouverParCode(code);
            // Unknown codes give Inconnu, e.g. "CP" gives Mobile while "GSM" gives Inconnu.
            return typeNumero != null ? typeNumero.CodeStandard : CodeStandard.Inconnu;
        }

        /// <summary>
        /// Reverse of ObtenirCodeStandard: Email gives "Internet", and Inconnu, which no entry maps
        /// to, gives an empty string rather than null.
        /// </summary>
        public static string ObtenirCode(CodeStandard codeStandard)
        {
            TypeNumero typeNumero = TrouverParCodeStandard(codeStandard);
            return typeNumero != null ? typeNumero.Code : string.Empty;
        }

        #endregion

        #region Types internes

        public class TypeNumero
        {
            #region Propriétés

            public string Code { get; private set; }

            public string Libelle { get; private set; }

            public string LibelleOriginal { get; private set; }

            /// <summary>
            /// Recomputed from Code on each read; assigning it rewrites Code, keeping both views of
            /// the type consistent.
            /// </summary>
            public CodeStandard CodeStandard
            {
                get
                {
                    switch (Code)
                    {
                        case "BP": return CodeStandard.Beeper;
                        case "CP": return CodeStandard.Mobile;
                        case "FX": return CodeStandard.Fax;
                        case "Internet": return CodeStandard.Email;
                        case "MD": return CodeStandard.Modem;
                        case "PH": return CodeStandard.TelephoneFixe;
                        case "SAT": return CodeStandard.TelephoneSatellite;
                        case "TDD": return CodeStandard.DispositifPourMalentendants;
                        case "TTY": return CodeStandard.Telescripteur;
                        case "X.400": return CodeStandard.EmailX400;

                        default: return CodeStandard.Inconnu;
                    }
                }
                set
                {
                    switch (value)
                    {
                        case CodeStandard.Beeper: Code = "BP"; break;
                        case CodeStandard.Mobile: Code = "CP"; break;
                        case CodeStandard.Fax: Code = "FX"; break;
                        case CodeStandard.Email: Code = "Internet"; break;
                        case CodeStandard.Modem: Code = "MD"; break;
                        case CodeStandard.TelephoneFixe: Code = "PH"; break;
                        case CodeStandard.TelephoneSatellite: Code = "SAT"; break;
                        case CodeStandard.DispositifPourMalentendants: Code = "TDD"; break;
                        case CodeStandard.Telescripteur: Code = "TTY"; break;
                        case CodeStandard.EmailX400: Code = "X.400"; break;

                        // Inconnu and any unlisted value clear Code to an empty string, which
                        // reads back as Inconnu.
                        default: Code = string.Empty; break;
                    }
                }
            }

            #endregion

            #region Constructeurs

            /// <summary>
            /// Needs at least three ;-separated values: code, English label stored as
            /// LibelleOriginal, then French label stored as Libelle; fewer make the array indexing
            /// throw.
            /// </summary>
            public TypeNumero(string data)
            {
                string[] valeurs = data.SepareePar(";");
                Code = valeurs[0];
                LibelleOriginal = valeurs[1];
                Libelle = valeurs[2];
            }

            #endregion
        }

        /// <summary>
        /// Inconnu comes first, so it is the default value 0 used as the not-found result.
        /// </summary>
        public enum CodeStandard
        {
            Inconnu, Beeper, Mobile, Fax, Email, Modem, TelephoneFixe, TelephoneSatellite, DispositifPourMalentendants, Telescripteur, EmailX400
        }

        #endregion

    }
}
