/*
 * Checks the string, number and date helpers of Welteria.Tools against fixed inputs and expected
 * outputs. They range from substring and formatting rules to ISO week numbers, Easter and public
 * holidays, and the date-only Date type. None of these tests touches the screen or the file
 * system.
 */
using System;
using System.Globalization;
using Welteria.Tools;
using Xunit;

namespace Ortho.Tests.Outils
{
    /// <summary>Chaînes, dates et nombres : ExtensionString, ExtensionDateTime, Formateur, Fete, Date</summary>
    public class ChainesDatesTests
    {
        [Fact]
        public void ChainesDecoupeesEtFormatees()
        {
            // {0} and {1} take the arguments, {RC} becomes a CR LF line break and {TAB} a tab.
            Assert.Equal("Bonjour Léa,\r\n\t3 mots", "Bonjour {0},{RC}{TAB}{1} mots".Chaine("Léa", 3));
            // The start index is zero-based: index 2 of "abcdef" is c, and two characters give
            // "cd".
            Assert.Equal("cd", "abcdef".Partie(2, 2));
            Assert.Equal("clé", "[clé]".Entre("[", "]"));
            Assert.Equal(new[] { "abc", "def", "g" }, "abcdefg".Decouper(3));
            // The slice from index 1 of length 2 is "bé", and é comes out as the single byte 0xE9,
            // one byte per character.
            Assert.Equal(new byte[] { 0x62, 0xE9 }, "abé!".ToByteArray(1, 2));
            // Runs of the same piece collapse to one: three dots become one, and a doubled <br>
            // becomes a single one.
            Assert.Equal("a.b<br>c", "a...b<br><br>c".ReplaceDouble(".").ReplaceDouble("<br>"));
            Assert.Equal(1000, Hasard.ChampAleatoireNom(1, 1000).Length);
        }

        /// <summary>
        /// Out-of-range parts are clipped instead of throwing. Start -1 with length 3 covers
        /// indexes -1 to 1 and keeps "ab". Start 4 with length 10 stops at the end with "ef". A
        /// start equal to the length, or an empty string, gives "".
        /// </summary>
        [Theory]
        [InlineData("abcdef", -1, 3, "ab")]
        [InlineData("abcdef", 4, 10, "ef")]
        [InlineData("abcdef", 6, 1, "")]
        [InlineData("", 0, 2, "")]
        public void PartieBornee(string chaine, int debut, int longueur, string attendu)
        {
            Assert.Equal(attendu, chaine.Partie(debut, longueur));
        }

        /// <summary>
        /// The delimiters go together with what lies between them; without a closing delimiter the
        /// text is left as it is.
        /// </summary>
        [Theory]
        [InlineData("a(b)c", "(", ")", "ac")]
        [InlineData("texte<!--note-->suite", "<!--", "-->", "textesuite")]
        [InlineData("sans fin (x", "(", ")", "sans fin (x")]
        public void OterEntreEnleveLesDelimiteurs(string chaine, string avant, string apres, string attendu)
        {
            Assert.Equal(attendu, chaine.OterEntre(avant, apres));
        }

        [Fact]
        public void AvantApresEtBordsDeChaine()
        {
            Assert.Equal("nom", "nom=valeur".Avant("="));
            Assert.Equal("valeur", "nom=valeur".Apres("="));
            // A missing separator gives an empty string after it, unless the flag asks for the
            // whole string.
            Assert.Equal(string.Empty, "nom".Apres("="));
            Assert.Equal("nom", "nom".Apres("=", true));
            Assert.Equal("ab", "abc".Gauche(2));
            // Asking for more characters than there are returns the whole string.
            Assert.Equal("abc", "abc".Droite(5));
            Assert.Equal(string.Empty, "abc".Milieu(3, 1));
            // The result is 5 characters long, the three dots included.
            Assert.Equal("ab...", "abcdefgh".Tronquer(5));
        }

        [Theory]
        [InlineData(0, "0 an")]
        [InlineData(1, "un an")]
        [InlineData(3, "3 ans")]
        public void Plurialiser(int nombre, string attendu)
        {
            // "%" stands for the number and "un" replaces it when the number is one; "[s]" is
            // added only above one, so 0 stays singular.
            Assert.Equal(attendu, "[%|un] an[s]".Plurialiser(nombre));
        }

        /// <summary>
        /// With false, each word and each hyphenated part gets a capital and the rest is
        /// lower-cased; with true, only the first letter is capitalised.
        /// </summary>
        [Theory]
        [InlineData("jEAN-pierre de la tour", false, "Jean-Pierre De La Tour")]
        [InlineData("jEAN-pierre", true, "Jean-pierre")]
        public void MajusculeInitiale(string chaine, bool premierMot, string attendu)
        {
            Assert.Equal(attendu, chaine.MajusculeInitiale(premierMot));
        }

        [Fact]
        public void PlusNAjouteLeSeparateurQuEntreDesParties()
        {
            // Empty and null parts are skipped, so the separator appears once, between "a" and
            // "b".
            Assert.Equal("a - b", "a".Plus(" - ", "", null, "b"));
            // A starting string of one space counts as empty, so no separator is added before "b".
            Assert.Equal("b", " ".Plus(" - ", "b"));
        }

        [Fact]
        public void ConversionsDeNombres()
        {
            Assert.Equal(255, "FF".DepuisBase(16));
            Assert.Equal("0", 0.VersBase(16));
            // A digit outside the base throws.
            Assert.Throws<FormatException>(() => "G".DepuisBase(16));
            // A non-numeric text converts to 0 instead of throwing.
            Assert.Equal(0, "douze".ToInteger());
            Assert.True("1".ToBool());
            Assert.True("-12".EstEntier());
            Assert.False("1.2".EstEntier());
            // Versions compare part by part as numbers, so 10 is above 9, whereas the texts alone
            // would compare the other way.
            Assert.True("1.10".VersVersionComparable().SuperieurStrict("1.9".VersVersionComparable()));
        }

        /// <summary>
        /// An address needs a dot in its domain, and the form with a display name is refused.
        /// </summary>
        [Theory]
        [InlineData("prenom.nom@exemple.fr", true)]
        [InlineData("sans-arobase.fr", false)]
        [InlineData("nom@domaine", false)]
        [InlineData("Léa <lea@exemple.fr>", false)]
        public void VerifierEmail(string adresse, bool attendu)
        {
            Assert.Equal(attendu, adresse.VerifierEmail());
        }

        [Fact]
        public void DatesEnTexte()
        {
            var date = new DateTime(2024, 3, 1, 8, 5, 9);
            Assert.Equal("2024-03-01 08:05:09", date.VersBase());
            Assert.Equal("20240301", date.VersDate8());
            // The minimum date stands for no date and gives an empty string.
            Assert.Equal(string.Empty, DateTime.MinValue.VersDate8());
            // Day and month names are in French, with "1er" for the first of the month.
            Assert.Equal("vendredi 1er mars 2024", date.VersChaineEnLettres());
            Assert.Equal(date, "2024-03-01 08:05:09".VersDateTime());
            // Month 13 gives null instead of throwing.
            Assert.Null("2024-13-01 08:05:09".VersDateTimeNullable());
            var heure = new DateTime(2024, 3, 1, 8, 5, 9, 250);
            // By default the time keeps seconds and milliseconds; (true, false) drops the
            // milliseconds, and false as the first argument drops the seconds as well.
            Assert.Equal(new TimeSpan(0, 8, 5, 9, 250), heure.VersHeure());
            Assert.Equal(new TimeSpan(8, 5, 9), heure.VersHeure(true, false));
            Assert.Equal(new TimeSpan(8, 5, 0), heure.VersHeure(false));
        }

        /// <summary>
        /// ISO weeks start on Monday, and week 1 holds the year's first Thursday. A Sunday just
        /// before that first Monday belongs to week 53 of the previous year, and the next day
        /// starts week 1. A Monday at the very end of December can already be week 1 of the next
        /// year.
        /// </summary>
        [Theory]
        [InlineData(2021, 1, 3, 53)]
        [InlineData(2021, 1, 4, 1)]
        [InlineData(2024, 12, 30, 1)]
        public void NumeroSemaineIso(int annee, int mois, int jour, int semaine)
        {
            Assert.Equal(semaine, new DateTime(annee, mois, jour).NumeroSemaine());
        }

        [Fact]
        public void BornesDeMoisEtDeTrimestre()
        {
            var date = new DateTime(2024, 2, 10);
            // In a leap year February ends on the 29th, and the end of the month is given as its
            // last second.
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 59), date.JourFinDuMois());
            Assert.Equal(new DateTime(2024, 1, 1), date.TrimestreDebut());
            // The end of the quarter is given at midnight, without the last second of the day.
            Assert.Equal(new DateTime(2024, 3, 31), date.TrimestreFin());
            // October falls in the fourth quarter.
            Assert.Equal(4, new DateTime(2024, 10, 1).Trimestre());
        }

        /// <summary>
        /// Gives the years, months and days between the two dates; a birth after the given day
        /// gives an empty string.
        /// </summary>
        [Theory]
        [InlineData("2010-05-20", "2024-07-25", "14 ans, 2 mois, 5 jours")]
        [InlineData("2025-01-01", "2024-07-25", "")]
        public void Age(string naissance, string jour, string attendu)
        {
            Assert.Equal(attendu, DateTime.Parse(naissance, CultureInfo.InvariantCulture).VersChaineAge(DateTime.Parse(jour, CultureInfo.InvariantCulture), true, true, true));
        }

        [Fact]
        public void FormateurNomsNirTelephonesAdresses()
        {
            // Spaces are trimmed, the surname goes to upper case, and the first name gets a
            // capital after the hyphen as well.
            Assert.Equal("DURAND Marie-Claire", Formateur.FormaterNom(" durand ", "marie-claire"));
            Assert.Equal("Marie", Formateur.FormaterNom(null, "MARIE", false));
            // The 15 digits are grouped 1, 2, 2, 2, 3, 3, with the last two after a dash; a
            // 5-digit input gives an empty string.
            Assert.Equal("1 85 05 78 006 084 - 36", Formateur.FormaterNir("185057800608436"));
            Assert.Equal(string.Empty, Formateur.FormaterNir("12345"));
            // The dots are dropped and the digits come in pairs, each pair followed by a space,
            // the last one included.
            Assert.Equal("01 23 45 67 89 ", Formateur.FormaterTelephone("01.23.45.67.89"));
            // Null, empty and blank parts are skipped, and the postal code and city share the last
            // line.
            Assert.Equal("1 rue Haute\r\n75001 Paris", Formateur.FormaterAdresse("1 rue Haute", null, "", " ", "75001", "Paris"));
        }

        /// <summary>
        /// Expected Easter Sundays for years spread over a century.
        /// </summary>
        [Theory]
        [InlineData(2024, 3, 31)]
        [InlineData(2025, 4, 20)]
        [InlineData(1981, 4, 19)]
        [InlineData(2049, 4, 18)]
        [InlineData(1954, 4, 18)]
        public void Paques(int annee, int mois, int jour)
        {
            Assert.Equal(new DateTime(annee, mois, jour), Fete.Paques(annee).Date);
        }

        [Fact]
        public void FetesDeLAnnee()
        {
            var fetes = Fete.Lister(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31));
            // The year holds 13 holidays, with New Year first.
            Assert.Equal(13, fetes.Length);
            Assert.Equal("Nouvel An", fetes[0].Libelle);
            // Ascension falls 39 days after an Easter on the 31st of March: 30 days lead to the
            // 30th of April and 9 more to the 9th of May. Whit Monday falls 50 days after Easter,
            // on the 20th of May.
            Assert.Equal(new DateTime(2024, 5, 9), Array.Find(fetes, f => f.Type == FeteType.Ascension).Date);
            Assert.Equal(new DateTime(2024, 5, 20), Array.Find(fetes, f => f.Type == FeteType.LundiDePentecote).Date);
            Assert.Equal("Noël", Fete.LibelleSiFete(new DateTime(2024, 12, 25)));
            Assert.False(Fete.EstFete(new DateTime(2024, 12, 26)));
            // Assert.Throws requires the exact type, so a year outside the supported range throws
            // a plain Exception.
            Assert.Throws<Exception>(() => Fete.Paques(1500));
        }

        [Fact]
        public void DateSansHeure()
        {
            // Casting to Date drops the time of day.
            Date date = (Date)new DateTime(2024, 2, 29, 18, 30, 0);
            Assert.Equal(new DateTime(2024, 2, 29), (DateTime)date);
            Assert.Equal("2024-02-29", date.VersBase());
            Assert.Equal("20240229", date.VersDate8());
            Assert.Equal(date, "20240229".VersDateDepuisChaine8());
            // 2023 is not a leap year, so the 29th of February is invalid and gives null, as does
            // an empty string.
            Assert.Null("20230229".VersDateNullableDepuisChaine8());
            Assert.Null("".VersDateNullableDepuisChaine8());
            Assert.Equal((Date)new DateTime(2024, 2, 29), "2024-02-29".VersDateNullable());
        }
    }
}
