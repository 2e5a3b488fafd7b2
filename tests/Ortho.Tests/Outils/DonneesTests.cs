/*
 * Unit tests for the Welteria.Tools helpers, covering encryption and hashing, file and folder
 * operations, logging, application settings, sortable and filtered lists, XML documents,
 * serialization, command-line parsing, control translation, the registry, PDF merging and
 * runtime-compiled scripts. xUnit builds a new instance for each test, so each test gets its own
 * temporary folder, and Dispose deletes that folder. Static state shared between tests, namely
 * LigneCommande.LigneSysteme and Traducteur.Instance, is saved or cleared in finally blocks so
 * that later tests start clean.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Welteria.Tools;
using Xunit;

namespace Ortho.Tests.Outils
{
    /// <summary>Cryptage, fichiers, listes, XML, sérialisation, ligne de commande, traduction, registre, PDF, script</summary>
    public class DonneesTests : IDisposable
    {
        private readonly string _rep = Path.Combine(Path.GetTempPath(), "outils-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Guarded because some tests never create the folder; the delete is recursive so
            // subfolders such as "copie" go too.
            if (Directory.Exists(_rep)) Directory.Delete(_rep, true);
        }

        private string Chemin(params string[] parties)
        {
            // Prefixes the parts with the test folder, e.g. Chemin("copie", "liste.txt") gives
            // <temp>\outils-<guid>\copie\liste.txt.
            return Path.Combine(new[] { _rep }.Concat(parties).ToArray());
        }

        [Serializable]
        public class Personne
        {
            public string Nom { get; set; }
            public int Age { get; set; }
            /// <summary>
            /// Returning Nom lets string.Join over a list produce "Adam,Léo,Zoé", which the list
            /// tests compare against.
            /// </summary>
            public override string ToString() { return Nom; }
        }

        /// <summary>
        /// Arguments come in name/age pairs: ("Zoé", 9, "Adam", 7) gives two people. An odd count
        /// fails at i + 1, and a wrong type fails at the cast.
        /// </summary>
        private static Liste<Personne> Personnes(params object[] nomsAges)
        {
            var liste = new Liste<Personne>();
            for (int i = 0; i < nomsAges.Length; i += 2)
                liste.Add(new Personne { Nom = (string)nomsAges[i], Age = (int)nomsAges[i + 1] });
            return liste;
        }

        // ---------------------------------------------------------------- Cryptage

        [Fact]
        public void HashEtCryptage()
        {
            // The default hash is SHA-256 as lowercase hex; this is the standard digest of "abc".
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Cryptage.CalculerHash("abc"));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Cryptage.CalculerHash("abc", HashType.MD5));
            string crypte = Cryptage.CrypterBase64("Le petit prince", "secret");
            // Base64-decoding the ciphertext must not give the plain text back, so CrypterBase64
            // does more than encode.
            Assert.NotEqual("Le petit prince", crypte.FromBase64ToString());
            Assert.Equal("Le petit prince", Cryptage.DecrypterBase64(crypte, "secret"));
        }

        [Theory]
        [InlineData(CryptageType.Rijndael128)]
        [InlineData(CryptageType.Rijndael192)]
        [InlineData(CryptageType.Rijndael256)]
        public void CryptageDeDonneesLonguesDansChaqueTaille(CryptageType type)
        {
            // 5000 bytes spanning many cipher blocks; i * 7 wraps when cast, e.g. i = 37 gives
            // 259, stored as 3.
            var octets = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            var crypte = Cryptage.Crypter(octets, "mot de passe", type);
            Assert.Equal(octets, Cryptage.Decrypter(crypte, "mot de passe", type));
            // Assert.Throws matches the exact type, so a wrong password must raise
            // System.Exception itself, not a subclass.
            Assert.Throws<Exception>(() => Cryptage.Decrypter(crypte, "autre", type));
        }

        // ---------------------------------------------------------------- Fichier et Repertoire

        [Fact]
        public void FichierEcritLitCopieRenommeSupprime()
        {
            string nom = Chemin("sous", "liste.txt");
            Fichier.EcrireTout(nom, "été\r\n");
            Fichier.Ecrire(nom, "hiver");
            Assert.Equal("été\r\nhiver", Fichier.LireTout(nom));
            // A first byte of 0xE9 means "é" is written as one Latin-1 style byte; UTF-8 would
            // start with 0xC3.
            Assert.Equal(0xE9, File.ReadAllBytes(nom)[0]);

            string copie = Chemin("copie", "liste.txt");
            new Fichier(nom).Copier(copie);
            Assert.True(Fichier.Comparer(nom, copie));
            Fichier.Ecrire(copie, "!");
            Assert.False(Fichier.Comparer(nom, copie));

            Fichier.Renommer(copie, Chemin("copie", "autre.tmp"));
            Fichier.EcrireTout(Chemin("copie", "b.tmp"), "b");
            // The wildcard removes both autre.tmp and b.tmp, so the folder must be left empty.
            Fichier.Supprimer(Chemin("copie", "*.tmp"));
            Assert.Empty(Repertoire.RecupererTousFichiers(Chemin("copie")));
            // A missing file reads as an empty string instead of throwing.
            Assert.Equal(string.Empty, Fichier.LireTout(Chemin("absent.txt")));
        }

        [Fact]
        public void FichierNomsEtRepertoires()
        {
            // Only the path string is parsed; the file need not exist.
            var fichier = new Fichier(@"C:\listes\Animaux.TXT");
            Assert.Equal("Animaux.TXT", fichier.NomSeul);
            // Extension is lower-cased while NomSeul keeps the original case.
            Assert.Equal(".txt", fichier.Extension);
            Assert.Equal("Animaux", fichier.NomSeulSansExtension);
            // Both '/' and the NUL character become '_'.
            Assert.Equal("a_b_c.txt", Fichier.CorrigerNom("a/b\0c.txt"));
            Assert.Equal(@"dossier\", Repertoire.Completer("dossier"));
            Assert.Equal("dossier", Repertoire.Decompleter(@"dossier\"));
            // A missing folder yields an empty result rather than an exception.
            Assert.Empty(Repertoire.RecupererTousFichiers(Chemin("absent")));
            var rep = new Repertoire(Chemin("neuf"));
            rep.Creer();
            Assert.True(rep.Existe());
            rep.Supprimer(true);
            Assert.False(rep.Existe());
        }

        [Fact]
        public void LogueurGardeOuEfface()
        {
            // The log folder must exist before any Logueur opens its file.
            Directory.CreateDirectory(_rep);
            string nom = Chemin("ortho.log");
            foreach (var mode in new[] { Logueur.ModeEffacer.Jamais, Logueur.ModeEffacer.Jamais, Logueur.ModeEffacer.Jour })
                new Logueur(nom, mode).Dispose();
            // Two Jamais sessions and one Jour session all stay in the file; splitting on the
            // marker gives one more piece than there are markers, hence the minus one.
            Assert.Equal(3, File.ReadAllText(nom).Split(new[] { "--- Session" }, StringSplitOptions.None).Length - 1);
            new Logueur(nom).Dispose();
            // A Logueur built without a mode clears the earlier sessions, leaving only its own
            // marker.
            Assert.Equal(1, File.ReadAllText(nom).Split(new[] { "--- Session" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void FichierConfigEcritDansLeFichier()
        {
            FichierConfig.AppSettingsEcrire("EssaiTests", "valeur");
            // Reopening the exe configuration reads it from disk, so the value must have been
            // saved, not just held in memory.
            Assert.Equal("valeur", ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["EssaiTests"].Value);
        }

        // ---------------------------------------------------------------- Liste et ListeFiltree

        [Fact]
        public void ListeTrieCherchePlace()
        {
            var liste = Personnes("Zoé", 9, "Adam", 7, "Léo", 8);
            // Sorting by age gives Adam 7, Léo 8, Zoé 9; Find then returns the first with age
            // above 7, Léo.
            liste.Sort((a, b) => a.Age.CompareTo(b.Age));
            Assert.Equal("Adam,Léo,Zoé", string.Join(",", liste));
            Assert.Equal("Léo", liste.Find(p => p.Age > 7).Nom);
            // Inserts before the first match, so Max lands just before Zoé.
            liste.Insert(p => p.Nom == "Zoé", new Personne { Nom = "Max", Age = 8 });
            liste.AddBefore(liste[0], new Personne { Nom = "Ana", Age = 6 });
            Assert.Equal("Ana,Adam,Léo,Max,Zoé", string.Join(",", liste));
            Assert.Equal(5, liste.ToDataTable().Rows.Count);
            var entiers = new Liste<int> { 1, 2 };
            // With no match the item is appended, giving 1, 2, 9.
            entiers.Insert(e => e > 5, 9);
            Assert.Equal(new[] { 1, 2, 9 }, entiers);
            var table = new Liste<KeyValuePair<string, int?>> { new KeyValuePair<string, int?>("a", null) }.ToDataTable();
            // A nullable column is typed with its underlying int, and the null value is stored as
            // DBNull.
            Assert.Equal(typeof(int), table.Columns["Value"].DataType);
            Assert.Equal(DBNull.Value, table.Rows[0]["Value"]);
        }

        [Fact]
        public void ListeTriParProprieteEtRecherche()
        {
            var liste = Personnes("Zoé", 9, "Adam", 7, "Léo", 9, "Ana", 6);
            // Property names are matched case-insensitively ("age"). The descending order holds 9,
            // 9, 7, 6 regardless of how the two nines are ordered.
            liste.ApplySort("age", ListSortDirection.Descending);
            Assert.Equal(new[] { 9, 9, 7, 6 }, liste.Select(p => p.Age));
            liste.ApplySort("Nom", ListSortDirection.Ascending);
            Assert.Equal("Adam,Ana,Léo,Zoé", string.Join(",", liste));
            liste.RemoveSort();
            // RemoveSort restores the insertion order.
            Assert.Equal("Zoé,Adam,Léo,Ana", string.Join(",", liste));
            Assert.Equal(new[] { 0, 2 }, liste.Find("Age", 9));
            Assert.Equal(2, ((IBindingList)liste).Find(TypeDescriptor.GetProperties(typeof(Personne))["Nom"], "Léo"));
            liste.ApplySort("Nom", ListSortDirection.Ascending);
            // With the list sorted by name, index 0 is Adam; Max is added while sorted, and after
            // RemoveSort he appears last while Adam is gone from the original order.
            liste.RemoveAt(0);
            liste.Add(new Personne { Nom = "Max", Age = 5 });
            liste.RemoveSort();
            Assert.Equal("Zoé,Léo,Ana,Max", string.Join(",", liste));
            Assert.Null(liste.Find("Age", 99));
            Assert.Null(liste.Find("Inconnue", 9));
            Assert.Throws<NotSupportedException>(() => liste.ApplySort("Inconnue", ListSortDirection.Ascending));
        }

        [Fact]
        public void ListeFiltreeSuitSaListe()
        {
            var liste = Personnes("Zoé", 9, "Adam", 7);
            var grands = new ListeFiltree<Personne>();
            liste.AjouterListeFiltree(grands, p => p.Age >= 8);
            Assert.Equal("Zoé", string.Join(",", grands));
            liste.Add(new Personne { Nom = "Léo", Age = 10 });
            Assert.Equal("Zoé,Léo", string.Join(",", grands));
            liste.RemoveAt(0);
            Assert.Equal("Léo", string.Join(",", grands));
            // Changing Match re-filters the current items: after Zoé's removal only Léo 10 and
            // Adam 7 remain, and only Adam is under 8.
            grands.Match = p => p.Age < 8;
            Assert.Equal("Adam", string.Join(",", grands));
            liste.SupprimerListeFiltree(grands);
            liste.Add(new Personne { Nom = "Bébé", Age = 1 });
            // After detaching, grands is emptied; still attached, it would hold Adam and Bébé.
            Assert.Empty(grands);
        }

        // ---------------------------------------------------------------- XmlDoc et Serialisation

        [Fact]
        public void XmlDocConstruitEtRelit()
        {
            var doc = new XmlDoc(Encoding.UTF8);
            var joueur = doc.CreerEtAjouterNoeud("joueur").CreerEtAjouterAttribut("nom", "Léa").CreerEtAjouterAttribut("vide", "");
            joueur.CreerEtAjouterNoeud("score", "12");
            joueur.AjouterNoeud(joueur.CreerNoeudCdata("note", "<bien>"));
            // The unformatted output has no whitespace, and CDATA keeps "<bien>" unescaped.
            Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><joueur nom=\"Léa\"><score>12</score><note><![CDATA[<bien>]]></note></joueur>", doc.VersChaine());
            var relu = new XmlDoc().Charger(doc.VersChaine());
            Assert.Equal("utf-8", relu.Declaration.Encoding);
            Assert.Equal("12", relu.SelectSingleNode("/joueur/score").InnerText);
            // The formatted output indents children with a tab after CRLF.
            Assert.Contains("\r\n\t<score>12</score>", relu.VersChaineFormatee());
        }

        [Fact]
        public void XmlDocFormateDansSonEncodage()
        {
            var doc = new XmlDoc(Encoding.GetEncoding("iso-8859-1"));
            doc.CreerEtAjouterNoeud("mot").CreerEtAjouterNoeud("texte", "élève");
            // In the Latin-1 document, "é" stays a plain character in the formatted text instead
            // of becoming a character reference.
            Assert.Contains("<texte>élève</texte>", doc.VersChaineFormatee());
        }

        [Theory]
        [InlineData(Serialisation.Format.Binaire)]
        [InlineData(Serialisation.Format.Xml)]
        public void SerialisationAllerRetour(Serialisation.Format format)
        {
            Directory.CreateDirectory(_rep);
            string nom = Chemin("objet.dat");
            Serialisation.SerialiserVersFichier(new Personne { Nom = "Léa", Age = 8 }, nom, format);
            var relue = Serialisation.DeserialiserDepuisFichier<Personne>(nom, format);
            Assert.Equal("Léa", relue.Nom);
            Assert.Equal(8, relue.Age);
            // The same file is overwritten with a Dictionnaire to check that collections survive
            // both formats.
            Serialisation.SerialiserVersFichier(new Dictionnaire<string, int> { { "Léa", 8 } }, nom, format);
            Assert.Equal(8, Serialisation.DeserialiserDepuisFichier<Dictionnaire<string, int>>(nom, format)["Léa"]);
        }

        [Fact]
        public void SerialisationRefuseUnAutreType()
        {
            Directory.CreateDirectory(_rep);
            string nom = Chemin("liste.dat");
            Serialisation.SerialiserVersFichier(new System.Collections.Generic.List<int>(), nom, Serialisation.Format.Binaire);
            // Reading a file as another type must raise exactly ArgumentException.
            Assert.Throws<ArgumentException>(() => Serialisation.DeserialiserDepuisFichier<Personne>(nom, Serialisation.Format.Binaire));
        }

        // ---------------------------------------------------------------- LigneCommande

        [Fact]
        public void LigneCommandeLitLesTroisFormes()
        {
            // LigneSysteme is static and shared, so it is restored in finally.
            string sauve = LigneCommande.LigneSysteme;
            try
            {
                // Three option forms are mixed here: "-name value", "/name=value" and
                // "--name:\"value\"", whose quotes are removed.
                LigneCommande.LigneSysteme = "ortho.exe -liste animaux /niveau=2 --voix:\"Marie\" -muet -x 1 -x 2";
                var ligne = new LigneCommande();
                Assert.Equal("animaux", ligne["liste"]);
                Assert.Equal("2", ligne["niveau"]);
                Assert.Equal("Marie", ligne["voix"]);
                Assert.Equal(string.Empty, ligne["muet"]);
                // For the repeated -x, the first value wins.
                Assert.Equal("1", ligne["x"]);
                Assert.Equal(string.Empty, ligne["absent"]);
                // Paths with backslashes and drive colons are not taken for options, either as the
                // program path or as a value.
                LigneCommande.LigneSysteme = @"C:\Ortho\ortho.exe -liste C:\listes\animaux.txt";
                Assert.Equal(@"C:\listes\animaux.txt", new LigneCommande()["liste"]);
            }
            finally
            {
                LigneCommande.LigneSysteme = sauve;
            }
        }

        // ---------------------------------------------------------------- Traducteur

        [Fact]
        public void TraducteurTraduitLesControles()
        {
            string nom = Chemin("en.txt");
            Fichier.EcrireTout(nom, "; anglais\r\nFENJEU.boutonJouer = Play\r\nfenjeu.titre=Spelling~game\r\nFENJEU.saisieMot=Word\r\n");
            // The translator is a single shared instance, which is why ViderLangue runs in
            // finally.
            var traducteur = Traducteur.Instance;
            try
            {
                traducteur.InitialiserLangue(nom);
                var panneau = new Panel { Name = "titre", Text = "Titre" };
                panneau.Controls.Add(new Button { Name = "boutonJouer", Text = "Jouer" });
                panneau.Controls.Add(new Saisie { Name = "saisieMot", Text = "mot" });
                traducteur.TraduireControle("FenJeu", panneau);
                Assert.Equal("Spelling\r\ngame", panneau.Text);
                Assert.Equal("Play", panneau.Controls[0].Text);
                // A Saisie control keeps its text even though its key is in the file.
                Assert.Equal("mot", panneau.Controls[1].Text);
                // A missing key returns the supplied default.
                Assert.Equal("Quitter", traducteur.Traduire("FenJeu.boutonQuitter", "Quitter"));

                Fichier.EcrireTout(nom, "FENJEU.a=b=c\r\n");
                // A line containing two '=' signs is rejected with ToolsException.
                Assert.Throws<ToolsException>(() => traducteur.InitialiserLangue(nom));
            }
            finally
            {
                traducteur.ViderLangue();
            }
        }

        // ---------------------------------------------------------------- Registre

        [Fact]
        public void RegistreEcritEtRelit()
        {
            // A fresh GUID subkey under HKEY_CURRENT_USER avoids clashing with earlier runs.
            string cle = @"HKEY_CURRENT_USER\Software\OrthoTests\" + Guid.NewGuid().ToString("N");
            // CreerCle returns a disposable key, which is closed at once.
            Registre.CreerCle(cle).Dispose();
            Registre.Ecrire(cle, "Niveau", 3);
            bool ok;
            Assert.Equal("3", Registre.Lire(cle, "Niveau", out ok));
            Assert.True(ok);
            Assert.Equal(string.Empty, Registre.Lire(cle, "Absent", out ok));
            Assert.False(ok);
            // An unknown hive name raises ToolsException.
            Assert.Throws<ToolsException>(() => Registre.Ecrire(@"HKEY_INCONNUE\Software", "Niveau", 3));
        }

        // ---------------------------------------------------------------- Pdf

        private static void CreerPdf(string nom, int pages)
        {
            var document = new PdfDocument();
            // The pages are blank; only the page count matters to the merge tests.
            for (int i = 0; i < pages; i++) document.AddPage();
            document.Save(nom);
        }

        [Fact]
        public void PdfFusionne()
        {
            Directory.CreateDirectory(_rep);
            CreerPdf(Chemin("a.pdf"), 1);
            CreerPdf(Chemin("b.pdf"), 2);
            // The destination comes first, then the sources in order: 1 + 2 gives 3 pages.
            Pdf.Fusionner(Chemin("ab.pdf"), Chemin("a.pdf"), Chemin("b.pdf"));
            Assert.Equal(3, PdfReader.Open(Chemin("ab.pdf"), PdfDocumentOpenMode.Import).PageCount);

            var flux = new MemoryStream();
            // The stream overload merges b (2 pages) with ab (3 pages), giving 5.
            Pdf.Fusionner(flux, File.OpenRead(Chemin("b.pdf")), File.OpenRead(Chemin("ab.pdf")));
            // Reading from a new stream over the bytes avoids depending on the position flux was
            // left at after writing.
            Assert.Equal(5, PdfReader.Open(new MemoryStream(flux.ToArray()), PdfDocumentOpenMode.Import).PageCount);
        }

        // ---------------------------------------------------------------- Script

        private const string SOURCE = "//CLASS/Essai.Calcul\r\n//ASSEMBLY/System.dll\r\n" +
            "namespace Essai { public static class Calcul { public static string DataIn { get; set; } public static string DataOut { get; set; }\r\n" +
            "public static void Execute() { DataOut = CORPS; } } }\r\n";

        /// <summary>
        /// CORPS becomes the right-hand side of "DataOut = CORPS;". The second case shows that a
        /// trailing statement still compiles because the template supplies the final semicolon.
        /// </summary>
        [Theory]
        [InlineData("DataIn.ToUpper()")]
        [InlineData("DataIn.ToUpper(); int inutile = 0")]
        public void ScriptCompileEtExecute(string corps)
        {
            var script = new Script(SOURCE.Replace("CORPS", corps), "bonjour");
            script.Compiler();
            // On a compile failure, DataOut carries the compiler errors and is shown as the
            // assertion message.
            Assert.True(script.CompilationOk, script.DataOut);
            script.Executer();
            Assert.True(script.ResultatOk);
            Assert.Equal("BONJOUR", script.DataOut);
        }

        [Theory]
        [InlineData("DataIn.Inconnue()", false, "Inconnue")]
        [InlineData("DataIn.Substring(99)", true, "ArgumentOutOfRangeException")]
        public void ScriptSignaleSesErreurs(string corps, bool compile, string message)
        {
            var script = new Script(SOURCE.Replace("CORPS", corps), "x");
            script.Compiler();
            Assert.Equal(compile, script.CompilationOk);
            // Executer runs only when compilation succeeded. Either way ResultatOk must be false,
            // and DataOut holds the compiler error or, for Substring(99) on "x", the runtime
            // exception name.
            if (compile) script.Executer();
            Assert.False(script.ResultatOk);
            Assert.Contains(message, script.DataOut);
        }
    }
}
