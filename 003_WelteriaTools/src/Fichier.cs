/*
 * Wraps one file name and exposes its parts, timestamps and size, plus static helpers that read,
 * write, copy, rename, delete, compare and pick files. The name is kept as given in Nom and is
 * resolved against the current directory only when a full path is needed. The FileInfo used for
 * dates and size is built lazily and dropped whenever the name changes. Each instance method
 * forwards to the static method of the same name, so both share one behaviour, and returns the
 * instance so calls can be chained. Text helpers default to code page 1252, and writers create the
 * target folder first.
 */
namespace Welteria.Tools
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    public class Fichier
    {
        /// <summary>
        /// Cached FileInfo for Nom; null means the FileInfo property must rebuild it on next
        /// access.
        /// </summary>
        private FileInfo _fileInfo;

        /// <summary>
        /// Name exactly as supplied, possibly relative; FichierIni and FichierTemporaire read or
        /// set it directly.
        /// </summary>
        protected string Nom;

        public string NomComplet
        {
            get
            {
                // Resolved against the current directory on every read, so a relative name can
                // point elsewhere after that directory changes; e.g. "a.txt" with current
                // directory C:\w gives C:\w\a.txt.
                return Path.GetFullPath(Nom);
            }
            set
            {
                // Dropping the cache makes dates and size come from the new name rather than the
                // old one.
                _fileInfo = null;
                Nom = value;
            }
        }

        public string NomSeul
        {
            get
            {
                return Path.GetFileName(Nom);
            }
            set
            {
                // Keeps the folder and replaces only the name: with Nom C:\d\a.txt, setting
                // "b.txt" gives C:\d\b.txt; a name with no folder part becomes just the new value.
                NomComplet = Chemin + value;
            }
        }

        public string Disque
        {
            get
            {
                return Path.GetPathRoot(Nom);
            }
        }

        public string NomSeulSansExtension
        {
            get
            {
                return Path.GetFileNameWithoutExtension(Nom);
            }
        }

        public string Extension
        {
            get
            {
                // Path.GetExtension keeps the leading dot, so "x.TXT" yields ".TXT" before
                // ExtensionString.Minuscule is applied, and a name without extension yields an
                // empty string.
                return ExtensionString.Minuscule(Path.GetExtension(Nom));
            }
        }

        public DateTime DateModif
        {
            get
            {
                // The FileInfo property always builds an instance, so these members act on the
                // entry for Nom. FileInfo reads its attributes once and keeps them until Refresh,
                // which this class does not call, so a long-lived instance can report an earlier
                // state.
                if (FileInfo != null)
                {
                    return FileInfo.LastWriteTime;
                }

                return DateHeure.Maintenant;
            }
            set
            {
                if (FileInfo != null)
                {
                    // Setting a time writes it to the file at once; for a missing file FileInfo
                    // raises an exception.
                    FileInfo.LastWriteTime = value;
                }
            }
        }

        public DateTime DateCreation
        {
            get
            {
                if (FileInfo != null)
                {
                    return FileInfo.CreationTime;
                }

                return DateHeure.Maintenant;
            }
            set
            {
                if (FileInfo != null)
                {
                    FileInfo.CreationTime = value;
                }
            }
        }

        public DateTime DateAcces
        {
            get
            {
                if (FileInfo != null)
                {
                    return FileInfo.LastAccessTime;
                }

                return DateHeure.Maintenant;
            }
            set
            {
                if (FileInfo != null)
                {
                    FileInfo.LastAccessTime = value;
                }
            }
        }

        public long Taille
        {
            get
            {
                if (FileInfo != null)
                {
                    // FileInfo.Length raises FileNotFoundException when the file does not exist,
                    // so check Existe first.
                    return FileInfo.Length;
                }

                return 0;
            }
        }

        public string Chemin
        {
            get
            {
                try
                {
                    var chemin = Path.GetDirectoryName(Nom);
                    // Normalises the folder to end with a backslash so callers can append a name
                    // directly: C:\d\a.txt gives C:\d\, a bare a.txt gives an empty string, and a
                    // name that GetDirectoryName rejects falls into the catch and also gives an
                    // empty string.
                    return chemin == string.Empty ? string.Empty : ExtensionString.Droite(chemin, 1) == @"\" ? chemin : chemin + @"\";
                }
                catch
                {
                    return string.Empty;
                }
            }
            set
            {
                // The value is treated as a file name and only its folder part is kept, so it
                // needs a trailing backslash: C:\out\ keeps C:\out\, while C:\out becomes C:\ and
                // the result is C:\ plus the current NomSeul.
                NomComplet = (new Fichier(value)).Chemin + NomSeul;
            }
        }

        public FileInfo FileInfo
        {
            get
            {
                // Built on first access from Nom as it is at that moment, and reused until
                // NomComplet is set again.
                if (_fileInfo == null)
                {
                    _fileInfo = new FileInfo(Nom);
                }

                return _fileInfo;
            }
        }

        public Fichier(string nom)
        {
            // Goes through the setter so the FileInfo cache starts empty.
            NomComplet = nom;
        }

        public virtual string LireTout(Encoding encoding = null)
        {
            // Errors are swallowed by the static version, so a missing or unreadable file reads as
            // an empty string.
            return LireTout(NomComplet, encoding);
        }

        public byte[] LireToutBinaire()
        {
            return LireToutBinaire(NomComplet);
        }

        public virtual Fichier Ecrire(string contenu, Encoding encoding = null)
        {
            // Appends rather than replaces; use EcrireTout to overwrite.
            Ecrire(Nom, contenu, encoding);
            return this;
        }

        public virtual Fichier EcrireTout(string contenu, Encoding encoding = null)
        {
            EcrireTout(Nom, contenu, encoding);
            return this;
        }

        public virtual Fichier EcrireToutBinaire(byte[] octets)
        {
            EcrireToutBinaire(Nom, octets);
            return this;
        }

        public virtual bool Existe()
        {
            return Existe(Nom);
        }

        public virtual Fichier Copier(string nomFichierDestination, bool ecraser = true)
        {
            Copier(Nom, nomFichierDestination, ecraser);
            return this;
        }

        public virtual Fichier Renommer(string nouveauNom)
        {
            Renommer(Nom, nouveauNom);
            return this;
        }

        public virtual Fichier Supprimer()
        {
            Supprimer(Nom);
            return this;
        }

        /// <summary>
        /// Retourne une Image en lisant le fichier.
        /// </summary>
        /// <returns>null si le fichier n'existe pas</returns>
        public virtual Image LireImage()
        {
            return LireImage(Nom);
        }

        public static string ObtenirDisque(string nomComplet)
        {
            return (new Fichier(nomComplet)).Disque;
        }

        public static string ObtenirChemin(string nomComplet)
        {
            return (new Fichier(nomComplet)).Chemin;
        }

        public static string ObtenirNomSeul(string nomComplet)
        {
            return (new Fichier(nomComplet)).NomSeul;
        }

        public static string ObtenirNomSeulSansExtension(string nomComplet)
        {
            return (new Fichier(nomComplet)).NomSeulSansExtension;
        }

        public static string ObtenirExtension(string nomComplet)
        {
            return (new Fichier(nomComplet)).Extension;
        }

        public static bool Existe(string nomComplet)
        {
            return File.Exists(nomComplet);
        }

        /// <summary>
        /// With avecJokers true, the folder part must be literal and only the file-name part may
        /// hold wildcards. For example, C:\tmp\*.log searches C:\tmp\ with pattern *.log through
        /// Repertoire.RecupererFichiers and deletes every name returned. With false the name is
        /// deleted as is, and File.Delete does nothing when the file is absent.
        /// </summary>
        public static void Supprimer(string nomFichierAvecJokers, bool avecJokers = true)
        {
            if (!avecJokers)
            {
                File.Delete(nomFichierAvecJokers);
                return;
            }

            var fichier = new Fichier(nomFichierAvecJokers);
            var rep = new Repertoire(fichier.Chemin);
            var lesFichiers = rep.RecupererFichiers(fichier.NomSeul, true);
            foreach(var nomFichier in lesFichiers)
            {
                File.Delete(nomFichier);
            }
        }

        public static bool Comparer(string nomCompletFichier1, string nomCompletFichier2)
        {
            FileInfo fich1 = new FileInfo(nomCompletFichier1);
            FileInfo fich2 = new FileInfo(nomCompletFichier2);

            // Lengths are checked first, so files of different sizes are rejected without being
            // opened; a missing file makes the Length access throw.
            if (fich1.Length != fich2.Length)
            {
                return false;
            }

            // Number of 8-byte blocks, rounded up for a partial tail: a 20-byte file gives
            // Ceiling(2.5) = 3 passes, and an empty file gives 0 passes and counts as equal.
            var iterations = (int)Math.Ceiling((double)fich1.Length / 8);
            using (FileStream fs1 = fich1.OpenRead())
            {
                using (FileStream fs2 = fich2.OpenRead())
                {
                    var tbl1 = new byte[8];
                    var tbl2 = new byte[8];

                    for (var i = 0; i < iterations; i++)
                    {
                        // On the last, partial block only the first bytes are overwritten; the
                        // rest of each buffer still holds the previous block, which was equal in
                        // both files, so the result depends only on the real tail bytes.
                        fs1.Read(tbl1, 0, 8);
                        fs2.Read(tbl2, 0, 8);

                        // Each block is compared as one Int64, so eight bytes are checked in a
                        // single comparison.
                        if (BitConverter.ToInt64(tbl1, 0) != BitConverter.ToInt64(tbl2, 0))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public static void Copier(string nomFichierSource, string nomFichierDestination, bool ecraser = true)
        {
            // A missing source is ignored rather than reported.
            if (!Tools.Fichier.Existe(nomFichierSource))
            {
                return;
            }

            // Creates the destination folder first so File.Copy does not fail on a missing
            // directory; with ecraser false, an existing destination makes File.Copy throw.
            Tools.Repertoire.Creer(Tools.Fichier.ObtenirChemin(nomFichierDestination));
            File.Copy(nomFichierSource, nomFichierDestination, ecraser);
        }

        public static void Renommer(string ancienNom, string nouveauNom)
        {
            // A missing source is ignored; File.Move throws if nouveauNom already exists.
            if (!Existe(ancienNom))
            {
                return;
            }
            File.Move(ancienNom, nouveauNom);
        }

        public static Fichier CreerTemporaire()
        {
            // Path.GetTempFileName creates an empty file on disk, so the returned instance already
            // exists and the caller must delete it.
            return new Fichier(Path.GetTempFileName());
        }

        public static string LireTout(string nomFichier, Encoding encoding = null)
        {
            try
            {
                // Code page 1252 is used when no encoding is given. Any failure, including a
                // missing file, yields an empty string, so empty and unreadable files look alike.
                return File.ReadAllText(nomFichier, encoding ?? Encoding.GetEncoding(1252));
            }
            catch
            {
                return string.Empty;
            }
        }

        public static byte[] LireToutBinaire(string nomFichier)
        {
            try
            {
                return File.ReadAllBytes(nomFichier);
            }
            catch
            {
                // A read failure returns an empty array rather than null.
                return new byte[0];
            }
        }

        public static void Ecrire(string nomFichier, string contenu, Encoding encoding = null)
        {
            var chemin = ObtenirChemin(nomFichier);

            // Only a name with a folder part needs its folder created; a bare name writes into the
            // current directory.
            if (!chemin.EstVide())
            {
                Repertoire.Creer(chemin);
            }

            // Appends to the file, creating it when absent.
            File.AppendAllText(nomFichier, contenu, encoding == null ? Encoding.GetEncoding(1252) : encoding);
        }

        public static void EcrireTout(string nomFichier, string contenu, Encoding encoding = null)
        {
            var chemin = ObtenirChemin(nomFichier);

            if (!chemin.EstVide())
            {
                Repertoire.Creer(chemin);
            }

            // Replaces the whole content, creating the file when absent.
            File.WriteAllText(nomFichier, contenu, encoding == null ? Encoding.GetEncoding(1252) : encoding);
        }

        public static void EcrireToutBinaire(string nomFichier, byte[] octets)
        {
            var chemin = ObtenirChemin(nomFichier);

            if (!chemin.EstVide())
            {
                Repertoire.Creer(chemin);
            }

            File.WriteAllBytes(nomFichier, octets);
        }

        /// <summary>
        /// Boite de dialogue de choix d'un fichier
        /// </summary>
        /// <returns>vide si pas de choix</returns>
        public static string Choisir(string nomFichierDefaut = "", string titre= "", string typesFichiers = "Tous les fichiers (*.*)|*.*", string extensionDefaut = "", bool fichierExistant = false)
        {
            // Only an explicitly empty filter is replaced by the all-files filter; any other value
            // must follow the description|pattern pairs that OpenFileDialog.Filter expects, or
            // setting it throws.
            if (typesFichiers == string.Empty)
            {
                typesFichiers = "Tous les fichiers (*.*)|*.*";
            }

            // With a default name the dialog opens in its folder; without one, RestoreDirectory
            // makes the dialog put the current directory back on closing.
            using (var dlg = new OpenFileDialog
                                 {
                                     InitialDirectory = string.IsNullOrWhiteSpace(nomFichierDefaut) ? null : ObtenirChemin(nomFichierDefaut),
                                     FileName = ObtenirNomSeul(nomFichierDefaut),
                                     Title = titre,
                                     Filter = typesFichiers,
                                     DefaultExt = extensionDefaut,
                                     CheckFileExists = fichierExistant,
                                     Multiselect = false,
                                     AddExtension = true,
                                     RestoreDirectory = string.IsNullOrWhiteSpace(nomFichierDefaut)
                                 })
            {
                // Cancel or close returns an empty string; ShowDialog needs an STA thread, as for
                // any Windows Forms dialog.
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : string.Empty;
            }
        }

        /// <summary>
        /// Retourne une Image en lisant le fichier.
        /// </summary>
        /// <returns>null si le fichier n'existe pas</returns>
        public static Image LireImage(string nomFichier)
        {
            try
            {
                // A missing file and any decoding error both give null.
                if (!Fichier.Existe(nomFichier))
                {
                    return null;
                }

                using (var file = new FileStream(nomFichier, FileMode.Open, FileAccess.Read))
                {
                    // The image reads its stream as long as it lives, so it gets a copy in memory.
                    var memoire = new MemoryStream();
                    file.CopyTo(memoire);
                    return Image.FromStream(memoire);
                }
            }
            catch
            {
                return null;
            }
        }

        public static string CorrigerNom(string nomFichier)
        {
            // Every character invalid in a file name, path separators included, becomes an
            // underscore: a:b\c?.txt gives a_b_c_.txt.
            foreach (var c in Path.GetInvalidFileNameChars())
            {
                nomFichier = nomFichier.Replace(c, '_');
            }
            return nomFichier;
        }
    }
}
