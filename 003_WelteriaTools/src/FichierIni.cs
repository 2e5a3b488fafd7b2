/*
 * Stores application settings in an INI file through the Windows profile-string API and adds a
 * typed layer over it. Callers first register each setting with AjouterDonnee under an integer or
 * enum id, giving section, key, default, optional bounds and encryption. The typed readers and
 * writers then go through the private Lire(int) and Ecrire(int, object), which clamp to the
 * bounds, encrypt or decrypt with CryptagePassword, and cache the value in its DonneeIni, where
 * Ajour marks it current. ForcerRelecture and ModifierDefaut clear Ajour so the next read goes
 * back to the file. VersJson reads every registered setting and renders them grouped by section.
 */
namespace Welteria.Tools
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public class FichierIni : Fichier
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string rubrique, string valeur, string fichier);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string rubrique, string valeurDefaut,
                                                          StringBuilder valeurLue, int taille, string fichier);

        public DicoDonnees Donnees
        {
            get;
            private set;
        }

        public string CryptagePassword
        {
            get;
            set;
        }

        public FichierIni(string nomFichier, bool creerSiInexistant = true) : base(nomFichier)
        {
            // With creerSiInexistant true, a missing file is created empty, along with its folder.
            // CryptagePassword gets a fixed default and must match the value used when encrypted
            // entries were written.
            Donnees = new DicoDonnees();

            if (creerSiInexistant && !Fichier.Existe(nomFichier))
            {
                Fichier.EcrireTout(nomFichier, string.Empty);
            }

            CryptagePassword = "CryptagePassword";
        }

        #region Accès au fichier

        /// <summary>
        /// The profile API looks for a file name without a full path in the Windows folder, not the
        /// current directory, so Nom needs to be a full path for reads and writes to hit the file
        /// the constructor created.
        /// </summary>
        private static void Ecrire(string section, string rubrique, string valeur, string fichier)
        {
            WritePrivateProfileString(section, rubrique, valeur, fichier);
        }

        private static string Lire(string section, string rubrique, string valeurDefaut, string fichier)
        {
            // The buffer holds 4096 characters and the API truncates longer values to fit; when
            // the section or key is missing it copies valeurDefaut instead.
            var sb = new StringBuilder(4096);
            GetPrivateProfileString(section, rubrique, valeurDefaut, sb, 4096, fichier);
            return sb.ToString();
        }

        public virtual bool Ecrire(string section, string rubrique, string valeur)
        {
            try
            {
                // true only means no exception was raised; the native result of the write is not
                // checked.
                Ecrire(section, rubrique, valeur, Nom);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool EcrireInt(string section, string rubrique, int valeur)
        {
            return Ecrire(section, rubrique, valeur.ToStringI());
        }

        public bool EcrireBool(string section, string rubrique, bool valeur)
        {
            // These untyped helpers store booleans as 1 or 0, while the registered-setting path
            // writes 1 or an empty string; both read back as true only for 1.
            return Ecrire(section, rubrique, valeur ? "1" : "0");
        }

        public virtual string Lire(string section, string rubrique, string valeurDefaut = "")
        {
            return Lire(section, rubrique, valeurDefaut, Nom);
        }

        public bool LireBool(string section, string rubrique, bool valeurDefaut = false)
        {
            // Any text other than 1, including 0, empty or true, reads as false.
            return Lire(section, rubrique, valeurDefaut ? "1" : "0") == "1";
        }

        public int LireInt(string section, string rubrique, int valeurDefaut = 0)
        {
            // The default is passed as text, so a missing key goes through the same ToInteger
            // conversion as a stored value.
            return ExtensionString.ToInteger(Lire(section, rubrique, ExtensionInt.ToStringI(valeurDefaut)));
        }

        #endregion

        public void ForcerRelecture()
        {
            foreach (var element in Donnees)
            {
                // Only marks each cached value stale; the file is read again lazily on the next
                // read of each id.
                element.Value.Ajour = false;
            }
        }

        #region Ajouter données

        /// <summary>
        /// Each overload records one setting with the type implied by its default: string, enum
        /// stored as its integer, int, bool or decimal. mini and maxi must have that same type,
        /// because Lire and Ecrire cast them to it.
        /// </summary>
        public FichierIni AjouterDonnee(int id, string section, string rubrique, string valeurDefaut, string description = "", string mini = null, string maxi = null, bool cryptage = false)
        {
            Donnees.Add(id, section, rubrique, valeurDefaut, DonneeType.String, description, mini, maxi, cryptage);
            return this;
        }

        public FichierIni AjouterDonnee(Enum id, string section, string rubrique, string valeurDefaut, string description = "", string mini = null, string maxi = null, bool cryptage = false)
        {
            Donnees.Add(id.ToInteger(), section, rubrique, valeurDefaut, DonneeType.String, description, mini, maxi, cryptage);
            return this;
        }

        public FichierIni AjouterDonnee(Enum id, string section, string rubrique, Enum valeurDefaut, string description = "", bool cryptage = false)
        {
            // The enum default is stored as its integer and typed Int32, so such a setting is read
            // back with LireInt, not as the enum.
            Donnees.Add(id.ToInteger(), section, rubrique, valeurDefaut.ToInteger(), DonneeType.Int32, description, null, null, cryptage);
            return this;
        }

        public FichierIni AjouterDonnee(Enum id, string section, string rubrique, int valeurDefaut, string description = "", int? mini = null, int? maxi = null, bool cryptage = false)
        {
            Donnees.Add(id.ToInteger(), section, rubrique, valeurDefaut, DonneeType.Int32, description, mini, maxi, cryptage);
            return this;
        }

        public FichierIni AjouterDonnee(Enum id, string section, string rubrique, bool valeurDefaut, string description = "", bool cryptage = false)
        {
            Donnees.Add(id.ToInteger(), section, rubrique, valeurDefaut, DonneeType.Boolean, description, cryptage, null, false);
            return this;
        }

        public FichierIni AjouterDonnee(Enum id, string section, string rubrique, decimal valeurDefaut, string description = "", decimal? mini = null, decimal? maxi = null, bool cryptage = false)
        {
            Donnees.Add(id.ToInteger(), section, rubrique, valeurDefaut, DonneeType.Decimal, description, mini, maxi, cryptage);
            return this;
        }
        #endregion

        public void ModifierDefaut(int id, object valeurDefaut)
        {
            var donnee = Donnees[id];
            // The new default must have exactly the runtime type of the old one; e.g. an Int32
            // setting rejects 5L or 5m with ArgumentException.
            if (donnee.ValeurDefaut.GetType() != valeurDefaut.GetType())
            {
                throw new ArgumentException("Le type de la valeur par défaut ne peut pas être modifié");
            }

            donnee.ValeurDefaut = valeurDefaut;
            // Clearing Ajour makes the next read consult the file again, so a missing key now
            // yields the new default.
            donnee.Ajour = false;
        }

        public void ModifierDefaut(Enum id, object valeurDefaut)
        {
            ModifierDefaut(id.ToInteger(), valeurDefaut);
        }

        private string Crypter(DonneeIni donnee, string chaine)
        {
            // Applies encryption only to settings registered with cryptage and never to an empty
            // string, so an empty value stays empty in the file.
            if (!donnee.Cryptage || chaine == string.Empty)
            {
                return chaine;
            }

            return Crypter(chaine);
        }

        private string Decrypter(DonneeIni donnee, string chaine)
        {
            // Decrypts only settings registered with cryptage; the public Decrypter passes an
            // empty string through unchanged.
            if (!donnee.Cryptage)
            {
                return chaine;
            }

            return Decrypter(chaine);
        }

        public string Crypter(string chaine)
        {
            if (chaine == string.Empty)
            {
                return chaine;
            }

            // CryptagePassword is read at call time, so it must be set before the first encrypted
            // read or write.
            return Cryptage.CrypterBase64(chaine, CryptagePassword, CryptageType.Rijndael256);
        }

        public string Decrypter(string chaine)
        {
            if (chaine == string.Empty)
            {
                return chaine;
            }

            return Cryptage.DecrypterBase64(chaine, CryptagePassword, CryptageType.Rijndael256);
        }

        #region Ecrire une donnée

        /// <summary>
        /// Shared by every typed writer. valeur must have the setting's registered type, since each
        /// case casts it; a cast or lookup failure ends in the catch, which only traces the error.
        /// </summary>
        private void Ecrire(int id, object valeur)
        {
            try
            {
                var donnee = Donnees[id];

                // Skips the file write when the cached value is current and equal, so writing 5
                // twice writes once; a stale value is always rewritten.
                if (donnee.Ajour && donnee.Valeur.Equals(valeur))
                {
                    return;
                }

                switch (donnee.Type)
                {
                    case DonneeType.String:
                        // A value outside the bounds is replaced by the nearest one before
                        // writing; strings are ordered with String.CompareTo, which is
                        // culture-sensitive.
                        if (donnee.Mini != null && ((string)valeur).CompareTo((string)donnee.Mini) < 0)
                        {
                            valeur = donnee.Mini;
                        }
                        else if (donnee.Maxi != null && ((string)valeur).CompareTo((string)donnee.Maxi) > 0)
                        {
                            valeur = donnee.Maxi;
                        }

                        Ecrire(donnee.Section, donnee.Rubrique, Crypter(donnee, (string)valeur));
                        break;

                    case DonneeType.Int32:
                        // E.g. with Mini 1 and Maxi 10, writing 15 stores 10 and writing -3 stores
                        // 1.
                        if (donnee.Mini != null && ((int)valeur).CompareTo((int)donnee.Mini) < 0)
                        {
                            valeur = donnee.Mini;
                        }
                        else if (donnee.Maxi != null && ((int)valeur).CompareTo((int)donnee.Maxi) > 0)
                        {
                            valeur = donnee.Maxi;
                        }

                        Ecrire(donnee.Section, donnee.Rubrique, Crypter(donnee, ((int)valeur).ToStringI()));
                        break;

                    case DonneeType.Decimal:
                        if (donnee.Mini != null && ((decimal)valeur).CompareTo((decimal)donnee.Mini) < 0)
                        {
                            valeur = donnee.Mini;
                        }
                        else if (donnee.Maxi != null && ((decimal)valeur).CompareTo((decimal)donnee.Maxi) > 0)
                        {
                            valeur = donnee.Maxi;
                        }

                        Ecrire(donnee.Section, donnee.Rubrique, Crypter(donnee, ((decimal)valeur).ToStringI()));
                        break;

                    case DonneeType.Boolean:
                        // True is stored as 1 and false as an empty string, so the key is present
                        // but empty; a later read then gives false instead of falling back to a
                        // true default.
                        Ecrire(donnee.Section, donnee.Rubrique, Crypter(donnee, (bool)valeur ? "1" : string.Empty));
                        break;
                }

                // The cache holds the clamped value, not the one passed in, so a read right after
                // returns what is in the file.
                donnee.Valeur = valeur;
                donnee.Ajour = true;
            }
            catch (Exception ex)
            {
                Trc.Output("INI.Ecrire", Formateur.Chaine("Impossible d'écrire la valeur d'identifiant [{0}] dans le fichier [{1}].", id, Nom), ex.Message);
            }
        }

        public void EcrireString(int id, string valeur)
        {
            Ecrire(id, valeur);
        }

        public void EcrireString(Enum id, string valeur)
        {
            Ecrire(id.ToInteger(), valeur);
        }

        public void EcrireInt(int id, int valeur)
        {
            Ecrire(id, valeur);
        }

        public void EcrireInt(Enum id, int valeur)
        {
            Ecrire(id.ToInteger(), valeur);
        }

        public void EcrireDecimal(int id, decimal valeur)
        {
            Ecrire(id, valeur);
        }

        public void EcrireDecimal(Enum id, decimal valeur)
        {
            Ecrire(id.ToInteger(), valeur);
        }

        public void EcrireBool(int id, bool valeur)
        {
            Ecrire(id, valeur);
        }

        public void EcrireBool(Enum id, bool valeur)
        {
            Ecrire(id.ToInteger(), valeur);
        }

        public void EcrireDateTimeNullable(int id, DateTime? valeur)
        {
            // The date is stored as text through VersBase and null as an empty string, so the
            // setting must be registered as a string.
            Ecrire(id, valeur == null ? string.Empty : valeur.Value.VersBase(true, true));
        }

        public void EcrireDateTimeNullable(Enum id, DateTime? valeur)
        {
            Ecrire(id.ToInteger(), valeur == null ? string.Empty : valeur.Value.VersBase(true, true));
        }

        #endregion

        #region Lire une donnée

        /// <summary>
        /// Returns the cached value when Ajour is set; otherwise it reads the key with the
        /// registered default as fallback, then decrypts and converts it. On any failure it traces
        /// and returns null.
        /// </summary>
        private object Lire(int id)
        {
            DonneeIni donnee;
            object valeur = null;
            try
            {
                donnee = Donnees[id];

                switch (donnee.Type)
                {
                    case DonneeType.String:
                        if (!donnee.Ajour)
                        {
                            // Trim runs before decryption, so surrounding spaces in the file are
                            // dropped.
                            donnee.Valeur = Decrypter(donnee, Lire(donnee.Section, donnee.Rubrique, (string)donnee.ValeurDefaut).Trim());
                        }

                        // Bounds are reapplied on every read, cached or not, so a value edited out
                        // of range in the file comes back clamped; e.g. 0 with Mini 1 reads as 1
                        // while the file keeps 0.
                        if (donnee.Mini != null && ((string)donnee.Mini).CompareTo((string)donnee.Valeur) > 0)
                        {
                            donnee.Valeur = donnee.Mini;
                        }
                        else if (donnee.Maxi != null && ((string)donnee.Maxi).CompareTo((string)donnee.Valeur) < 0)
                        {
                            donnee.Valeur = donnee.Maxi;
                        }

                        break;

                    case DonneeType.Int32:
                        if (!donnee.Ajour)
                        {
                            // ToInteger runs after decryption, so an encrypted number sits in the
                            // file as encrypted text, not digits.
                            donnee.Valeur = Decrypter(donnee, Lire(donnee.Section, donnee.Rubrique, ((int)donnee.ValeurDefaut).ToStringI())).ToInteger();
                        }

                        if (donnee.Mini != null && ((int)donnee.Mini).CompareTo((int)donnee.Valeur) > 0)
                        {
                            donnee.Valeur = donnee.Mini;
                        }
                        else if (donnee.Maxi != null && ((int)donnee.Maxi).CompareTo((int)donnee.Valeur) < 0)
                        {
                            donnee.Valeur = donnee.Maxi;
                        }

                        break;

                    case DonneeType.Decimal:
                        if (!donnee.Ajour)
                        {
                            donnee.Valeur = Decrypter(donnee, Lire(donnee.Section, donnee.Rubrique, ((decimal)donnee.ValeurDefaut).ToStringI())).ToDecimal();
                        }

                        if (donnee.Mini != null && ((decimal)donnee.Mini).CompareTo((decimal)donnee.Valeur) > 0)
                        {
                            donnee.Valeur = donnee.Mini;
                        }
                        else if (donnee.Maxi != null && ((decimal)donnee.Maxi).CompareTo((decimal)donnee.Valeur) < 0)
                        {
                            donnee.Valeur = donnee.Maxi;
                        }

                        break;

                    case DonneeType.Boolean:
                        if (!donnee.Ajour)
                        {
                            // Only 1 reads as true; a key present with an empty value reads as
                            // false even when the default is true.
                            donnee.Valeur = Decrypter(donnee, Lire(donnee.Section, donnee.Rubrique, (bool)donnee.ValeurDefaut ? "1" : string.Empty)) == "1";
                        }
                        break;

                    default:
                        throw new Exception("Type de données non géré dans Welteria.Tools.FichierIni.Lire");
                }

                // Ajour is set only after a successful read, so a failed read is retried on the
                // next call.
                donnee.Ajour = true;
                valeur = donnee.Valeur;
            }
            catch
            {
                Trc.Output("INI.Lire", Formateur.Chaine("Impossible de lire la valeur d'identifiant [{0}] dans le fichier [{1}]", id, Nom));
            }
            return valeur;
        }

        public string LireString(int id)
        {
            return (string)Lire(id);
        }

        public string LireString(Enum id)
        {
            return (string)Lire(id.ToInteger());
        }

        public int LireInt(int id)
        {
            // When Lire fails it returns null, and unboxing null to a value type throws, so the
            // int, decimal and bool readers raise an exception instead of giving a default.
            return (int)Lire(id);
        }

        public int LireInt(Enum id)
        {
            return (int)Lire(id.ToInteger());
        }

        public decimal LireDecimal(int id)
        {
            return (decimal)Lire(id);
        }

        public decimal LireDecimal(Enum id)
        {
            return (decimal)Lire(id.ToInteger());
        }

        public bool LireBool(int id)
        {
            return (bool)Lire(id);
        }

        public bool LireBool(Enum id)
        {
            return (bool)Lire(id.ToInteger());
        }

        public DateTime? LireDateTimeNullable(int id)
        {
            // Expects the setting to be registered as a string, matching EcrireDateTimeNullable.
            return ((string)Lire(id)).VersDateTimeNullable();
        }

        public DateTime? LireDateTimeNullable(Enum id)
        {
            return ((string)Lire(id.ToInteger())).VersDateTimeNullable();
        }

        #endregion

        /// <summary>
        /// The first pass groups settings by section and forces each one to be read so Valeur is
        /// filled. The second pass renders each section as Section: {Key:value,...}; e.g. section
        /// Base with Port 80 and Nom "a" gives {Base: {Port:80,Nom:"a"}}.
        /// </summary>
        public string VersJson()
        {
            var dico = new Dictionnaire<string, SectionPourJson>();

            foreach (var iniDonnee in Donnees)
            {
                var donnee = iniDonnee.Value;
                SectionPourJson section;
                if (dico.ContainsKey(donnee.Section))
                {
                    section = dico[donnee.Section];
                }
                else
                {
                    section = new SectionPourJson(donnee.Section);
                    dico.Add(donnee.Section, section);
                }

                Lire(iniDonnee.Key); // Lecture de la donnée pour être sûr qu'elle soit lue ou remplie avec la valeur par défaut

                section.Donnees.Add(donnee);
            }

            var sectionsJson = new ListeString();

            foreach (var section in dico.Values)
            {
                var rubriquesJson = new ListeString();

                foreach (var donnee in section.Donnees)
                {
                    string valeur;
                    switch (donnee.Type)
                    {
                        case DonneeType.Boolean:
                            valeur = ((bool)donnee.Valeur) ? "true" : "false";
                            break;

                        case DonneeType.Decimal:
                            valeur = ((decimal)donnee.Valeur).ToStringI();
                            break;

                        case DonneeType.Int32:
                            valeur = ((int)donnee.Valeur).ToStringI();
                            break;

                        case DonneeType.String:
                            // Only double quotes are escaped; every other character is copied as
                            // is.
                            valeur = "\"" + ((string)donnee.Valeur).Replace("\"", "\\\"") + "\"";
                            break;

                        default:
                            // An unhandled type raises an exception in test mode and is otherwise
                            // left out of the output.
                            if (Projet.EnModeTest)
                            {
                                throw new Exception("Type non géré dans FichierIni.VersJson");
                            }
                            continue;
                    }
                    rubriquesJson.Add(Formateur.Chaine("{0}:{1}", donnee.Rubrique, valeur));
                }
                sectionsJson.Add(section.Nom + ": {" + string.Join(",", rubriquesJson) + "}");
            }

            return "{" + string.Join(",", sectionsJson) + "}";
        }

        /// <summary>
        /// Metadata and cached value of one registered setting; the setters are internal, so only
        /// this assembly changes them.
        /// </summary>
        public class DonneeIni
        {
            public string Section
            {
                get;
                internal set;
            }
            public string Rubrique
            {
                get;
                internal set;
            }

            /// <summary>
            /// True when Valeur matches what was last read or written; false sends the next read to
            /// the file.
            /// </summary>
            public bool Ajour
            {
                get;
                internal set;
            }

            public DonneeType Type
            {
                get;
                internal set;
            }
            /// <summary>
            /// Keeps the registered runtime type, which ModifierDefaut checks before replacing it.
            /// </summary>
            public object ValeurDefaut
            {
                get;
                internal set;
            }
            /// <summary>
            /// Null until the first successful read or write.
            /// </summary>
            public object Valeur
            {
                get;
                internal set;
            }
            /// <summary>
            /// Bound of the same type as the value, or null for none; a value equal to a bound is
            /// kept.
            /// </summary>
            public object Mini
            {
                get;
                internal set;
            }
            public object Maxi
            {
                get;
                internal set;
            }
            public string Description
            {
                get;
                internal set;
            }
            public bool Cryptage
            {
                get;
                internal set;
            }
        }

        public enum DonneeType
        {
            Boolean,
            Decimal,
            Int32,
            String
        }

        public class DicoDonnees : Dictionnaire<int, DonneeIni>
        {
            /// <summary>
            /// The new setting starts with Ajour false, so its first read goes to the file.
            /// </summary>
            public void Add(int id, string section, string rubrique, object valeurDefaut, DonneeType type, string description = "", object mini = null, object maxi = null, bool cryptage = false)
            {
                base.Add(id, new DonneeIni
                                 {
                                     Section = section,
                                     Rubrique = rubrique,
                                     ValeurDefaut = valeurDefaut,
                                     Ajour = false,
                                     Type = type,
                                     Description = description,
                                     Mini = mini,
                                     Maxi = maxi,
                                     Cryptage = cryptage
                                 });
            }
        }

        /// <summary>
        /// Groups settings by section, used only while VersJson builds its output.
        /// </summary>
        private class SectionPourJson
        {
            public string Nom;
            public Liste<DonneeIni> Donnees;

            public SectionPourJson(string nom)
            {
                Nom = nom;
                Donnees = new Liste<DonneeIni>();
            }
        }
    }
}
