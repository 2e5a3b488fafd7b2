using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Welteria.Tools
{
#region ExtensionString

/// <summary>Méthodes d'extension ajoutées automatiquement à la classe string</summary>
public static class ExtensionString
{
  private static Regex _estEnChiffresRegex;

  /// <summary>Test si cette chaîne est supérieure à une autre au sens alphabétique (compareTo &gt; 0).</summary>
  /// <param name="chaine1"></param>
  /// <param name="chaine2"></param>
  /// <returns></returns>
  public static bool SuperieurStrict(this String chaine1, String chaine2)
  {
    return chaine1.CompareTo(chaine2) > 0;
  }

  /// <summary>Test si cette chaîne est supérieure ou égale à une autre au sens alphabétique (compareTo &gt;= 0).</summary>
  /// <param name="chaine1"></param>
  /// <param name="chaine2"></param>
  /// <returns></returns>
  public static bool SuperieurOuEgal(this String chaine1, String chaine2)
  {
    return chaine1.CompareTo(chaine2) >= 0;
  }

  /// <summary>Test si cette chaîne est inférieure à une autre au sens alphabétique (compareTo &lt; 0).</summary>
  /// <param name="chaine1"></param>
  /// <param name="chaine2"></param>
  /// <returns></returns>
  public static bool InferieurStrict(this String chaine1, String chaine2)
  {
    return chaine1.CompareTo(chaine2) < 0;
  }

  /// <summary>Test si cette chaîne est inférieure ou égale à une autre au sens alphabétique (compareTo &lt;= 0).</summary>
  /// <param name="chaine1"></param>
  /// <param name="chaine2"></param>
  /// <returns></returns>
  public static bool InferieurOuEgal(this String chaine1, String chaine2)
  {
    return chaine1.CompareTo(chaine2) <= 0;
  }

  /// <summary>Test si cette chaîne est comprise au sens alphabétique entre deux autres (chaine1 &lt;= this &lt;= chaine2).</summary>
  /// <param name="chaine"></param>
  /// <param name="chaine1"></param>
  /// <param name="chaine2"></param>
  /// <returns></returns>
  public static bool ComprisEntre(this string chaine, String chaine1, String chaine2)
  {
    return chaine.SuperieurOuEgal(chaine1) && chaine.InferieurOuEgal(chaine2);
  }

  /// <summary>Test si cette chaîne est comprise au sens alphabétique entre deux autres (chaine1 &lt; this &lt; chaine2).</summary>
  /// <param name="chaine"></param>
  /// <param name="chaine1"></param>
  /// <param name="chaine2"></param>
  /// <returns></returns>
  public static bool ComprisEntreStrict(this string chaine, String chaine1, String chaine2)
  {
    return chaine.SuperieurStrict(chaine1) && chaine.InferieurStrict(chaine2);
  }

  /// <summary>Renvoie le caractère de la chaîne à la position données'il existe, sinon une chaîne vide</summary>
  /// <param name="chaine"></param>
  /// <param name="i"></param>
  /// <returns></returns>
  public static string Caractere(this String chaine, Int32 i)
  {
    return chaine.Length > i ? chaine[i].ToString() : String.Empty;
  }

  /// <summary>Convertit une date exprimée en chaîne sous le format de la base dans le format d'affichage</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static string VersDateAffichableDepuisDateBase(this String chaine)
  {
    if (chaine.Length != 10)
      return String.Empty;
    return Formateur.Chaine("{0}/{1}/{2}", chaine.Partie(8, 2), chaine.Partie(5, 2), chaine.Partie(0, 4));
  }

  /// <summary>Convertit une date exprimée en chaîne lunaire 8 en une date affichable sous le format JJ/MM/AAAA</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static string VersDateAffichableDepuisChaine8Lunaire(this String chaine)
  {
    return chaine.Length != 8 ? String.Empty : Formateur.Chaine("{0}/{1}/{2}", chaine.Partie(6, 2), chaine.Partie(4, 2), chaine.Partie(0, 4));
  }

  /// <summary>Convertit une date exprimée en chaîne lunaire 8 en date</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static Date VersDateDepuisChaine8(this String chaine)
  {
    return Date.ParseExact(chaine, "yyyyMMdd");
  }

  /// <summary>Convertit une date exprimée en chaîne lunaire 8 en une date base</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static string VersDateBaseDepuisChaine8Lunaire(this String chaine)
  {
    return chaine.Length != 8 ? String.Empty : Formateur.Chaine("{0}-{1}-{2}", chaine.Gauche(4), chaine.Partie(4, 2), chaine.Droite(2));
  }

  /// <summary>Convertit une date lunaire 8 en une date</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static Date? VersDateNullableDepuisChaine8(this String chaine)
  {
    Date date;
    return chaine != String.Empty && Date.TryParseExact(chaine, "yyyyMMdd", out date) ? date : new Date?();
  }

  /// <summary>Convertit une chaîne hexadécimale en entier</summary>
  /// <param name="chaineHexa"></param>
  /// <returns></returns>
  public static uint HexaVersEntier(this String chaineHexa)
  {
    return Convert.ToUInt32(chaineHexa, 16);
  }

  // String-> DateTime / Date / TimeSpan

  /// <summary>Convertit une chaîne au format base en date temporelle UTC</summary>
  /// <param name="chaine"></param>
  /// <param name="ok"></param>
  /// <returns></returns>
  public static DateTime VersDateTime(this string chaine, out bool ok)
  {
    DateTime result;
    ok = DateTime.TryParseExact(chaine, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
    return result;
  }

  /// <summary>Convertit une chaîne au format base en date temporelle UTC</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static DateTime VersDateTime(this string chaine)
  {
    bool b;
    return VersDateTime(chaine, out b);
  }

  /// <summary>Convertit une chaîne lunaire 14 en date temporelle UTC</summary>
  /// <param name="chaine"></param>
  /// <param name="ok"></param>
  /// <returns></returns>
  public static DateTime VersDateTimeDepuisChaine14(this string chaine, out bool ok)
  {
    DateTime result;
    ok = DateTime.TryParseExact(chaine, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
    return result;
  }

  /// <summary>Convertit une chaîne au format base en date temporelle UTC ou bien NULL</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static DateTime? VersDateTimeNullable(this string chaine)
  {
    bool b;
    var resultat = new DateTime?(VersDateTime(chaine, out b));
    return b ? resultat : new DateTime?();
  }

  /// <summary>Convertit une chaîne au format base en date</summary>
  /// <param name="chaine"></param>
  /// <param name="ok"></param>
  /// <returns></returns>
  public static Date VersDate(this string chaine, out Boolean ok)
  {
    Date resultat;
    ok = Date.TryParseExact(chaine, "yyyy-MM-dd", out resultat);
    return resultat;
  }

  /// <summary>Convertit une chaîne au format base en date</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static Date? VersDateNullable(this string chaine)
  {
    bool b;
    var resultat = new Date?(VersDate(chaine, out b));
    return b ? resultat : new Date?();
  }

  /// <summary>Convertit une chaîne au format base en date</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static Date VersDate(this String chaine)
  {
    Boolean b;
    return VersDate(chaine, out b);
  }

  /// <summary>Convertit une chaîne en durée</summary>
  /// <param name="chaine"></param>
  /// <param name="ok"></param>
  /// <returns></returns>
  public static TimeSpan VersTimeSpan(this string chaine, out Boolean ok)
  {
    TimeSpan resultat;
    ok = TimeSpan.TryParseExact(chaine, "c", null, out resultat);
    return resultat;
  }

  /// <summary>Convertit une chaîne en durée</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static TimeSpan VersTimeSpan(this string chaine)
  {
    Boolean b;
    return VersTimeSpan(chaine, out b);
  }

  /// <summary>Convertit une chaîne en durée ou bien NULL</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static TimeSpan? VersTimeSpanNullable(this string chaine)
  {
    bool b;
    var resultat = new TimeSpan?(VersTimeSpan(chaine, out b));
    return b ? resultat : new TimeSpan?();
  }

  /// <summary>Convertit une chaîne en tableau de mots</summary>
  /// <param name="chaine"></param>
  /// <param name="tailleMini"></param>
  /// <param name="separateur"></param>
  /// <returns></returns>
  public static string[] VersTableauDeMots(this string chaine, int tailleMini, char separateur = ' ')
  {
    var mots = chaine.SepareePar(separateur);
    var resultat = new Liste<string>();
    for (var i = mots.Length - 1; i >= 0; i--)
    {
      mots[i] = mots[i].Trim();
      if (mots[i].Length < tailleMini)
        continue;
      resultat.Add(mots[i].SansAccent().Majuscule());
    }
    return resultat.ToArray();
  }

  /// <summary>Ajoute une ou des chaînes non vides à la chaîne existante avec un séparateur</summary>
  /// <param name="chaine"></param>
  /// <param name="chaineSiNonVide"></param>
  /// <param name="chainesAjouts"></param>
  /// <returns></returns>
  public static string Plus(this string chaine, string chaineSiNonVide, params string[] chainesAjouts)
  {
    foreach (var chaineAjout in chainesAjouts)
    {
      if (chaineAjout == null)
        continue;

      if (chaine.EstVide())
      {
        chaine = chaineAjout;
        continue;
      }
      if (!chaineAjout.EstVide())
        chaine = chaine + chaineSiNonVide + chaineAjout;
    }
    return chaine;
  }

  /// <summary>Ajoute une chaîne non vide à la chaîne existante avec un <c>\r\n</c> le cas échéant</summary>
  /// <param name="chaine"></param>
  /// <param name="chaineAjout"></param>
  /// <returns></returns>
  public static string Plus(this String chaine, String chaineAjout)
  {
    return Plus(chaine, "\r\n", chaineAjout);
  }

  /// <summary>Test si cette chaîne est dans une liste de chaînes</summary>
  /// <param name="chaine"></param>
  /// <param name="elements"></param>
  /// <returns></returns>
  public static bool Dans(this string chaine, params string[] elements)
  {
    foreach (var element in elements)
      if (element == chaine)
        return true;
    return false;
  }

  /// <summary>Test si cette chaîne est dans une liste de chaînes sans tenir compte de la casse</summary>
  /// <param name="chaine"></param>
  /// <param name="elements"></param>
  /// <returns></returns>
  public static bool DansSansCasse(this String chaine, params string[] elements)
  {
    var chaineMaj = chaine.Majuscule();
    foreach (var element in elements)
      if (element.Majuscule() == chaineMaj)
        return true;
    return false;
  }

  /// <summary>Test si cette chaîne est dans une liste de chaînes sans tenir compte de la casse et des accents</summary>
  /// <param name="chaine"></param>
  /// <param name="elements"></param>
  /// <returns></returns>
  public static bool DansSansCasseNiAccent(this String chaine, params string[] elements)
  {
    var chaineMaj = chaine.Majuscule().SansAccent();
    foreach (var element in elements)
      if (element.Majuscule().SansAccent() == chaineMaj)
        return true;
    return false;
  }

  /// <summary>Test si cette chaîne contient une autre chaîne sans tenir compte de la casse et des accents</summary>
  /// <param name="chaine"></param>
  /// <param name="recherche"></param>
  /// <returns></returns>
  public static bool ContientSansCasseNiAccent(this string chaine, String recherche)
  {
    return chaine.Trim().SansAccent().Contient(recherche.Trim().SansAccent(), StringComparison.InvariantCultureIgnoreCase);
  }

  /// <summary>Test si cette chaîne contient tous les mots d'une autre, en tenant compte ou non de l'ordre de la recherche,
  /// sans tenir compte de la casse et des accents</summary>
  /// <param name="chaine"></param>
  /// <param name="recherche"></param>
  /// <param name="enDebutDeMot"></param>
  /// <param name="separateur"></param>
  /// <returns></returns>
  public static bool ContientTousSansCasseNiAccent(this string chaine, String recherche, bool enDebutDeMot = false, String separateur = " ")
  {
    if (recherche.Trim().Length == 0)
      return true;

    var mots = enDebutDeMot ? chaine.SansPonctuation().SansAccent().Majuscule().SepareeParEspace(true) : new String[0];

    var elements = recherche.SepareePar(separateur, true);
    foreach (var element in elements)
    {
      if (enDebutDeMot)
      {
        var n = 0;
        foreach (var mot in mots)
          if (mot.CommencePar(element.SansAccent().Majuscule()))
            n++;
        if (n == 0)
          return false;
      }
      else
      {
        if (!chaine.ContientSansCasseNiAccent(element))
          return false;
      }
    }
    return true;
  }

  /// <summary>Renvoie une string privée de tous les car. de ponctuation</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static String SansPonctuation(this String chaine)
  {
    return Regex.Replace(Regex.Replace(chaine, @"[^\w\s]", " "), @" +", " ");
  }

  /// <summary>Test si une chaîne est dans une autre, vue comme une liste de chaînes séparées par un caractère.
  /// La recherche commence en tête de liste et dès que la première occurrence est trouvée, la fonction renvoie true.</summary>
  /// <param name="chaine"></param>
  /// <param name="liste"></param>
  /// <param name="separateur"></param>
  /// <returns></returns>
  public static bool DansListe(this String chaine, String liste, String separateur)
  {
    return (separateur + liste + separateur).IndexOf(separateur + chaine + separateur) >= 0;
  }

  /// <summary>Test si une chaîne est dans une autre, vue comme une liste de chaînes séparées par une virgule.
  /// La recherche commence en tête de liste et dès que la première occurrence est trouvée, la fonction renvoie true.</summary>
  /// <param name="chaine"></param>
  /// <param name="liste"></param>
  /// <returns></returns>
  public static bool DansListe(this String chaine, String liste)
  {
    return DansListe(chaine, liste, ",");
  }

  /// <summary>Renvoie le nombre d'occurrences d'un caractère dans une chaîne</summary>
  /// <param name="chaine"></param>
  /// <param name="caract"></param>
  /// <returns></returns>
  public static int NbOccurrences(this String chaine, char caract)
  {
    var n = 0;
    foreach (char car in chaine)
      if (car == caract)
        n++;
    return n;
  }

  /// <summary>Renvoie le nombre d'occurrences d'une chaîne dans une chaîne</summary>
  /// <param name="chaine"></param>
  /// <param name="chercher"></param>
  /// <param name="ignorerCasse"></param>
  /// <returns></returns>
  public static int NbOccurrences(this String chaine, String chercher, Boolean ignorerCasse = false)
  {
    var n = 0;
    int i = -1;
    while (true)
    {
      i = chaine.IndexOf(chercher, i + 1, ignorerCasse ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture);
      if (i < 0)
        break;
      n++;
    }
    return n;
  }

  /// <summary>Minuscules</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static String Minuscule(this String chaine)
  {
    return chaine.ToLower();
  }

  /// <summary>Mettre la première lettre du premier mot en majuscule</summary>
  /// <param name="chaine"></param>
  /// <param name="premierMot"></param>
  /// <returns></returns>
  public static string MajusculeInitiale(this string chaine, bool premierMot = false)
  {
    chaine = chaine.ToLower();
    if (premierMot)
      return chaine.Gauche(1).Majuscule() + chaine.Partie(1);

    var resultat = String.Empty;
    var mot = String.Empty;
    foreach (char car in chaine)
      switch (car)
      {
        case ' ':
        case '-':
        case ',':
        case ';':
        case '.':
          resultat += (mot == String.Empty ? String.Empty : mot) + car;
          mot = String.Empty;
          break;
        default:
          if (mot == String.Empty)
            mot += car.ToString().ToUpper();
          else
            mot += car;
          break;
      }
    return resultat + mot;
  }

  /// <summary>Mettre en une seule ligne en remplaçant les sauts de ligne et les tabulations par des espaces</summary>
  /// <param name="chaine"></param>
  /// <param name="sautLigne"></param>
  /// <param name="tabulation"></param>
  /// <returns></returns>
  public static String Monoligne(this String chaine, String sautLigne = " ", String tabulation = " ")
  {
    return chaine.Replace("\r\n", sautLigne).Replace("\t", tabulation);
  }

  /// <summary>Teste si une chaîne contient une autre</summary>
  /// <param name="chaine"></param>
  /// <param name="cherche"></param>
  /// <param name="comparison"></param>
  /// <returns></returns>
  public static bool Contient(this String chaine, String cherche, StringComparison comparison = StringComparison.InvariantCulture)
  {
    return chaine.IndexOf(cherche, comparison) >= 0;
  }

  ///<summary>Teste si une chaîne est vide</summary>
  ///<param name="chaine"></param>
  ///<returns></returns>
  public static bool EstVide(this string chaine)
  {
    return chaine.Trim() == String.Empty;
  }

  /// <summary>Test si une chaîne est constituée uniquement de chiffres</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static Boolean EstEnChiffres(this String chaine)
  {
    return (_estEnChiffresRegex ?? (_estEnChiffresRegex = new Regex(@"^\d*$"))).Match(chaine).Success;
  }

  /// <summary>Met une chaîne en majuscule</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static string Majuscule(this String chaine)
  {
    return chaine.ToUpper();
  }

  /// <summary>Découpe une chaîne en sous chaînes d'une taille définie</summary>
  /// <param name="chaine"></param>
  /// <param name="taille"></param>
  /// <returns></returns>
  public static String[] Decouper(this String chaine, int taille)
  {
    int i = 0;
    int j = chaine.Length;
    int n = j / taille;
    int m;
    if ((j % taille) == 0)
      m = 0;
    else
      m = 1;
    int nbMorceaux = n + m;
    
    string[] resultat = new string[nbMorceaux];
    
    for (int imorceau = 0; imorceau < nbMorceaux; imorceau++)
    {
        resultat[imorceau] = chaine.Partie(i, taille);
        i += taille;
    }
    return resultat;
  }

  /// <summary>Renvoie une partie de chaîne à partir d'une position jusqu'à la fin de la chaîne</summary>
  /// <param name="chaine"></param>
  /// <param name="start"></param>
  /// <returns></returns>
  public static String Partie(this String chaine, int start)
  {
    if (start >= chaine.Length)
      return String.Empty;
    if (start < 0)
      return chaine;
    return chaine.Substring(start);
  }

  /// <summary>Renvoie une partie de chaîne avec une position de départ et une longueur</summary>
  /// <param name="chaine"></param>
  /// <param name="start"></param>
  /// <param name="length"></param>
  /// <returns></returns>
  public static string Partie(this string chaine, int start, int length)
  {
    if (start < 0)
    {
      length += start;
      start = 0;
    }
    if (chaine == null || chaine.EstVide())
      return string.Empty;
    if (start + length >= chaine.Length)
      length = chaine.Length - start;
    if (length < 1)
      return string.Empty;
    return chaine.Substring(start, length);
  }

  /// <summary>Renvoie une partie de chaîne avec un indice de départ et un indice de fin</summary>
  /// <param name="chaine"></param>
  /// <param name="start"></param>
  /// <param name="end"></param>
  /// <returns></returns>
  public static String PartieJusqua(this String chaine, int start, int end)
  {
    try
    {
      return chaine.Substring(start, end - start + 1);
    }
    catch
    {
      return String.Empty;
    }
  }

  /// <summary>Renvoie une partie de chaîne depuis le début jusqu'à un index</summary>
  /// <param name="chaine"></param>
  /// <param name="end"></param>
  /// <returns></returns>
  public static String PartieJusqua(this String chaine, int end)
  {
    try
    {
      return chaine.Substring(0, end + 1);
    }
    catch
    {
      return String.Empty;
    }
  }

  /// <summary>Convertit une chaîne binaire en tableau de bytes avec offset et nombre de bytes</summary>
  /// <param name="binaryString">chaîne rendant les data au format <c>cp1252</c></param>
  /// <param name="offset">indice de départ</param>
  /// <param name="nombre">nombre de bytes</param>
  /// <param name="encoding">encoding à utiliser</param>
  /// <returns></returns>
  public static byte[] ToByteArray(this string binaryString, int offset, int nombre, Encoding encoding = null)
  {
    if (encoding == null)
      encoding = Encoding.GetEncoding(1252);

    if (binaryString == String.Empty)
      return new byte[0];

    return encoding.GetBytes(binaryString.Substring(offset, nombre));
  }

  /// <summary>Convertit une chaîne binaire en tableau de bytes avec nombre de bytes, 0 étant le départ</summary>
  /// <param name="binaryString">chaîne rendant les data au format <c>cp1252</c></param>
  /// <param name="nombre">nombre de bytes</param>
  /// <param name="encoding">encoding à utiliser</param>
  /// <returns></returns>
  public static byte[] ToByteArray(this string binaryString, int nombre, Encoding encoding = null)
  {
    return binaryString == String.Empty ? new byte[0] : ToByteArray(binaryString, 0, nombre, encoding);
  }

  /// <summary>Convertit une chaîne binaire en tableau de bytes de la longueur de la chaîne, 0 étant le départ</summary>
  /// <param name="binaryString">chaîne rendant les data au format <c>cp1252</c></param>
  /// <param name="encoding">encoding à utiliser</param>
  /// <returns></returns>
  public static byte[] ToByteArray(this string binaryString, Encoding encoding = null)
  {
    return binaryString == String.Empty ? new byte[0] : ToByteArray(binaryString, 0, binaryString.Length, encoding);
  }

  /// <summary>Convertit une chaîne en entier</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static int ToInteger(this string chaine)
  {
    int resultat;
    int.TryParse(chaine, out resultat);
    return resultat;
  }

  /// <summary>Convertit une chaîne hexadécimale en entier</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static int ToIntegerFromHexa(this string chaine)
  {
    int resultat;
    int.TryParse(chaine, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out resultat);
    return resultat;
  }

  /// <summary>Convertit une chaîne en décimal</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static decimal ToDecimal(this string chaine)
  {
    var dp = Projet.SeparateurDecimal == ".";
    decimal resultat;
    decimal.TryParse(chaine.Replace(dp ? "," : ".", dp ? "." : ","), out resultat);
    return resultat;
  }

  /// <summary>Convertit une chaîne en booléen</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static bool ToBool(this string chaine)
  {
    return chaine.ToInteger() > 0;
  }

  /// <summary>Tronquer une chaîne en indiquant un séparateur visuel si tronqué</summary>
  /// <param name="chaine"></param>
  /// <param name="longueur"></param>
  /// <param name="indicateur"></param>
  /// <returns></returns>
  public static string Tronquer(this string chaine, int longueur, string indicateur = "...")
  {
    if (chaine == null)
      return string.Empty;
    if (chaine.Length > longueur)
      return chaine.Gauche(longueur - 3) + indicateur;
    return chaine;
  }

  /// <summary>Test si une chaîne est presque égale à une autre, en ignorant les espaces avant et après</summary>
  /// <param name="chaine"></param>
  /// <param name="autreChaine"></param>
  /// <returns></returns>
  public static bool EstPresqueEgal(this string chaine, string autreChaine)
  {
    return chaine.Trim().Minuscule() == autreChaine.Trim().Minuscule();
  }

  /// <summary>Test si une chaîne commence par une autre</summary>
  /// <param name="chaine"></param>
  /// <param name="cherche"></param>
  /// <returns></returns>
  public static Boolean CommencePar(this String chaine, String cherche)
  {
    if (cherche.Length > chaine.Length)
      return false;
    return chaine.Substring(0, cherche.Length) == cherche;
  }

  /// <summary>Test si une chaîne se termine par une autre</summary>
  /// <param name="chaine"></param>
  /// <param name="cherche"></param>
  /// <returns></returns>
  public static Boolean TerminePar(this String chaine, String cherche)
  {
    if (cherche.Length > chaine.Length)
      return false;
    return chaine.Substring(chaine.Length - cherche.Length) == cherche;
  }

  /// <summary>Renvoie les caractères depuis la gauche de la chaîne</summary>
  /// <param name="chaine"></param>
  /// <param name="nombre">nombre de caractères à prendre</param>
  /// <returns></returns>
  public static String Gauche(this String chaine, int nombre)
  {
    if (nombre < 1)
      return String.Empty;
    return chaine.Substring(0, Math.Min(chaine.Length, nombre));
  }

  /// <summary>Renvoie les caractères depuis la droite de la chaîne</summary>
  /// <param name="chaine"></param>
  /// <param name="nombre">nombre de caractères à prendre</param>
  /// <returns></returns>
  public static String Droite(this string chaine, int nombre)
  {
    if (chaine == null || nombre < 1)
      return string.Empty;
    var length = chaine.Length;
    return chaine.Substring(Math.Max(0, length - nombre), Math.Min(length, nombre));
  }

  /// <summary>Réduit une chaîne d'un certain nombre de caractères</summary>
  /// <param name="chaine"></param>
  /// <param name="nombre">nombre de caractères à réduire</param>
  /// <returns></returns>
  public static string Diminuer(this String chaine, int nombre)
  {
    if (chaine.Length >= nombre)
      return chaine.Substring(0, chaine.Length - nombre);
    return chaine;
  }

  /// <summary>Renvoyer la partie de la chaine débutant à un certain indice sur un nombre souhaité de caractères</summary>
  /// <param name="chaine"></param>
  /// <param name="index"></param>
  /// <param name="nombre"></param>
  /// <returns></returns>
  public static string Milieu(this string chaine, int index, int nombre)
  {
    if (nombre < 1)
      return String.Empty;
    var length = chaine.Length;
    if (index >= length)
      return String.Empty;
    return chaine.Substring(Math.Max(0, index), Math.Min(length - index, nombre));
  }

  /// <summary>Test si une chaîne est un entier positif ou négatif</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static bool EstEntier(this string chaine)
  {
    var regex = new Regex(@"^-[0-9]+$|^[0-9]+$");
    return regex.Match(chaine).Success;
  }

  /// <summary>Dédoublonner une chaîne avec séparateur</summary>
  /// <param name="chaine"></param>
  /// <param name="separateur"></param>
  /// <param name="sansPartieVide"></param>
  /// <returns></returns>
  public static string DedoublonnerPar(this string chaine, string separateur, bool sansPartieVide = false)
  {
    return string.Join(",", chaine.SepareePar(separateur, sansPartieVide).Distinct());
  }

  /// <summary>Supprime les accents d'une chaîne</summary>
  /// <remarks>Décomposition des lettres accentuées sans leurs accents, puis passage par le code 1251 et par l'ASCII</remarks>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static String SansAccent(this String chaine)
  {
    return Encoding.ASCII.GetString(Encoding.GetEncoding(1251).GetBytes(new string(chaine.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray())));
  }

  /// <summary>Répartit une chaîne dans un tableau avec un séparateur</summary>
  /// <param name="chaine"></param>
  /// <param name="separateur">le séparateur de la chaîne</param>
  /// <param name="sansPartieVide">décider de ne pas renvoyer les entrées ne contenant aucun caractère</param>
  /// <returns></returns>
  public static string[] SepareePar(this string chaine, string separateur, bool sansPartieVide = false)
  {
    return chaine == string.Empty ? new string[0] : chaine.Split(new[] { separateur }, sansPartieVide ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
  }

  /// <summary>Répartit une chaîne dans un tableau avec un séparateur</summary>
  /// <param name="chaine"></param>
  /// <param name="separateur">le séparateur de la chaîne</param>
  /// <param name="sansPartieVide">décider de ne pas renvoyer les entrées ne contenant aucun caractère</param>
  /// <returns></returns>
  public static string[] SepareePar(this String chaine, char separateur, bool sansPartieVide = false)
  {
    return chaine == String.Empty ? new String[0] : chaine.Split(new[] { separateur }, sansPartieVide ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
  }

  /// <summary>Répartit une chaîne dans un tableau à l'aide du séparateur à tête de ligne 10 ou 13 10 pris par défaut</summary>
  /// <param name="chaine"></param>
  /// <param name="sansPartieVide">décider de ne pas renvoyer les entrées ne contenant aucun caractère</param>
  /// <param name="convertirRCtronques"></param>
  /// <returns></returns>
  public static string[] SepareeParSautDeLigne(this String chaine, bool sansPartieVide = false, bool convertirRCtronques = true)
  {
    if (!convertirRCtronques)
    {
      // tu ne touches pas, je ne touche pas voilà !
      return chaine.SepareePar("\r\n", sansPartieVide);
    }
    // On ramène les CRLF en LF pour traiter aussi les LF seuls
    return chaine.Replace("\r\n", "\n").SepareePar("\n", sansPartieVide);
  }

  /// <summary>Répartit une chaîne dans un tableau à l'aide du séparateur <c>,</c></summary>
  /// <param name="chaine"></param>
  /// <param name="sansPartieVide">décider de ne pas renvoyer les entrées ne contenant aucun caractère</param>
  /// <returns></returns>
  public static string[] SepareeParVirgule(this String chaine, bool sansPartieVide = false)
  {
    return chaine.SepareePar(',', sansPartieVide);
  }

  /// <summary>Répartit une chaîne dans un tableau à l'aide du séparateur espace</summary>
  /// <param name="chaine"></param>
  /// <param name="sansPartieVide"></param>
  /// <returns></returns>
  public static string[] SepareeParEspace(this String chaine, bool sansPartieVide = false)
  {
    return chaine.SepareePar(' ', sansPartieVide);
  }

  /// <summary>Répartit une chaîne dans un tableau avec un séparateur</summary>
  /// <param name="chaine"></param>
  /// <param name="separateurs">le séparateur de la chaîne</param>
  /// <param name="sansPartieVide">décider de ne pas renvoyer les entrées ne contenant aucun caractère</param>
  /// <returns></returns>
  public static string[] SepareePar(this String chaine, char[] separateurs, bool sansPartieVide = false)
  {
    return chaine == String.Empty ? new String[0] : chaine.Split(separateurs, sansPartieVide ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
  }

  /// <summary>Répartit une chaîne dans un tableau avec un séparateur</summary>
  /// <param name="chaine"></param>
  /// <param name="separateurs">le séparateur de la chaîne</param>
  /// <param name="sansPartieVide">décider de ne pas renvoyer les entrées ne contenant aucun caractère</param>
  /// <returns></returns>
  public static string[] SepareePar(this string chaine, string[] separateurs, bool sansPartieVide = false)
  {
    return chaine == string.Empty ? new string[0] : chaine.Split(separateurs, sansPartieVide ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
  }

  /// <summary>Extrait la partie de chaîne comprise entre deux délimiteurs</summary>
  /// <param name="chaine"></param>
  /// <param name="avant">le délimiteur avant</param>
  /// <param name="apres">le délimiteur après</param>
  /// <returns></returns>
  public static string Entre(this string chaine, string avant, string apres)
  {
    int i = chaine.IndexOf(avant);
    if (i < 0)
      return string.Empty;
    i += avant.Length;
    int j = chaine.IndexOf(apres, i);
    if (j < 0)
      return string.Empty;
    return Partie(chaine, i, j - i);
  }

  /// <summary>Extrait la partie de chaîne comprise avant un délimiteur</summary>
  /// <param name="chaine"></param>
  /// <param name="delimiteur">le délimiteur</param>
  /// <param name="renvoyerToutSiNonTrouve">Indique si on doit renvoyer la chaîne complète.</param>
  /// <returns></returns>
  public static string Avant(this string chaine, string delimiteur, Boolean renvoyerToutSiNonTrouve = false)
  {
    int i = chaine.IndexOf(delimiteur);
    if (i < 0)
    {
      if (renvoyerToutSiNonTrouve)
        return chaine;
      return string.Empty;
    }
    return Partie(chaine, 0, i);
  }

  /// <summary>Extrait la partie de chaîne comprise après un délimiteur</summary>
  /// <param name="chaine"></param>
  /// <param name="delimiteur">le délimiteur</param>
  /// <param name="renvoyerToutSiNonTrouve">Indique si on doit renvoyer la chaîne complète.</param>
  /// <returns></returns>
  public static string Apres(this string chaine, string delimiteur, Boolean renvoyerToutSiNonTrouve = false)
  {
    int i = chaine.IndexOf(delimiteur);
    if (i < 0)
    {
      if (renvoyerToutSiNonTrouve)
        return chaine;
      return string.Empty;
    }
    i += delimiteur.Length;
    return Partie(chaine, i, chaine.Length - i);
  }

  /// <summary>Retire une partie de chaîne comprise entre deux délimiteurs</summary>
  /// <param name="chaine"></param>
  /// <param name="avant">le délimiteur avant</param>
  /// <param name="apres">le délimiteur après</param>
  /// <returns></returns>
  public static string OterEntre(this string chaine, string avant, string apres)
  {
    int i = chaine.IndexOf(avant);
    if (i < 0)
      return chaine;
    i += avant.Length;
    int j = chaine.IndexOf(apres, i);
    if (j < 0)
      return chaine;
    return Partie(chaine, 0, i - avant.Length) + Partie(chaine, j + apres.Length);
  }

  /// <summary>Extrait la partie après un séparateur en fonction de son occurrence dans la chaîne (base zéro)</summary>
  /// <param name="chaine"></param>
  /// <param name="occurrence"></param>
  /// <param name="separateurs"></param>
  /// <returns></returns>
  public static string Extrait(this string chaine, int occurrence, string[] separateurs)
  {
    var parties = chaine.Split(separateurs, StringSplitOptions.None);
    return parties.Length <= occurrence ? string.Empty : parties[occurrence];
  }

  /// <summary>Extrait la partie après un séparateur en fonction de son occurrence dans la chaîne (base zéro)</summary>
  /// <param name="chaine"></param>
  /// <param name="occurrence"></param>
  /// <param name="separateur"></param>
  /// <returns></returns>
  public static string Extrait(this string chaine, int occurrence, string separateur)
  {
    return chaine.Extrait(occurrence, new[] { separateur });
  }

  /// <summary>Extrait la partie après une tabulation en fonction de son occurrence dans la chaîne (base zéro)</summary>
  /// <param name="chaine"></param>
  /// <param name="occurrence"></param>
  /// <returns></returns>
  public static string Extrait(this string chaine, int occurrence)
  {
    return chaine.Extrait(occurrence, "\t");
  }

  /// <summary>Trim des espaces que sur la droite</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static string TrimEndSpace(this string chaine)
  {
    for (var i = chaine.Length - 1; i >= 0; i--)
      if (chaine[i] != ' ')
        return chaine.Substring(0, i + 1);
    return string.Empty;
  }

  /// <summary>Convertit la chaîne en tableau</summary>
  /// <param name="chaine"></param>
  /// <param name="separateurs"></param>
  /// <returns></returns>
  public static String[] ToStringArray(this String chaine, String[] separateurs)
  {
    return chaine.Split(separateurs, StringSplitOptions.None);
  }

  /// <summary>Convertit une chaîne en tableau</summary>
  /// <param name="chaine"></param>
  /// <param name="separateur"></param>
  /// <returns></returns>
  public static String[] ToStringArray(this String chaine, String separateur)
  {
    return chaine.Split(new string[] { separateur }, StringSplitOptions.None);
  }

  /// <summary>Convertit une chaîne en tableau avec le séparateur <c>\t</c></summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static String[] ToStringArray(this String chaine)
  {
    return chaine.ToStringArray("\t");
  }

  /// <summary>Plurialiser une chaîne contenant une nombre et des indicateurs</summary>
  /// <param name="chaine"></param>
  /// <param name="nombre"></param>
  /// <returns></returns>
  public static string Plurialiser(this string chaine, float nombre)
  {
    if (chaine.EstVide())
      return string.Empty;
    var resultat = string.Empty;
    var plusieurs = nombre > 1;
    var zero = nombre == 0;
    var dansParametre = false;
    var parametre = string.Empty;
    for (int i = 0; i < chaine.Length; i++)
      switch (chaine[i])
      {
        case '[':
          dansParametre = true;
          parametre = string.Empty;
          break;
        case ']':
          dansParametre = false;
          var parties = parametre.SepareePar("|");
          var index = Math.Min(parties.Length, plusieurs ? 0 : (zero ? 2 : 1));
          if (index < parties.Length)
            resultat += parties[index];
          else if (parties[0] == "%")
            resultat += "%";
          break;
        default:
          if (dansParametre)
            parametre += chaine[i];
          else
            resultat += chaine[i];
          break;
      }
    return resultat.Replace("%", nombre.ToString());
  }

  /// <summary>Plurialiser une chaîne contenant une nombre et des indicateurs</summary>
  /// <param name="chaine"></param>
  /// <param name="nombre"></param>
  /// <returns></returns>
  public static string Plurialiser(this string chaine, int nombre)
  {
    return chaine.Plurialiser((float)nombre);
  }

  /// <summary>Plurialiser une chaîne contenant une nombre et des indicateurs</summary>
  /// <param name="chaine"></param>
  /// <param name="nombre"></param>
  /// <returns></returns>
  public static string Plurialiser(this string chaine, decimal nombre)
  {
    return chaine.Plurialiser((float)nombre);
  }

  /// <summary>Complète une chaîne à une certaine taille avec un caractère</summary>
  /// <param name="chaine"></param>
  /// <param name="taille"></param>
  /// <param name="caractere">le caractère de complément</param>
  /// <returns></returns>
  public static string Completer(this string chaine, int taille, char caractere = ' ')
  {
    if (chaine.Length > taille)
      return chaine.Gauche(taille);
    if (chaine.Length == taille)
      return chaine;
    return chaine + new string(caractere, taille - chaine.Length);
  }

  /// <summary>Complète une chaîne à une certaine taille derrière avec un caractère</summary>
  /// <param name="chaine"></param>
  /// <param name="taille"></param>
  /// <param name="caractere">le caractère de complément</param>
  /// <returns></returns>
  public static string CompleterDevant(this string chaine, int taille, char caractere = ' ')
  {
    if (chaine.Length > taille)
      return chaine.Gauche(taille);
    if (chaine.Length == taille)
      return chaine;
    return new string(caractere, taille - chaine.Length) + chaine;
  }

  /// <summary>Répète la chaîne un certain nombre de fois</summary>
  /// <param name="chaine"></param>
  /// <param name="nombre"></param>
  /// <returns></returns>
  public static string Repeter(this string chaine, int nombre)
  {
    var resultat = new StringBuilder(chaine.Length * nombre);
    for (var i = 0; i < nombre; i++)
      resultat.Append(chaine);
    return resultat.ToString();
  }

  /// <summary>Compléter une chaîne à une certaine taille</summary>
  /// <param name="chaine"></param>
  /// <param name="taille"></param>
  /// <returns></returns>
  public static string AvecZero(this string chaine, int taille)
  {
    return chaine.CompleterDevant(taille, '0');
  }

  /// <summary>Modifier une chaîne en remplaçant à une position donnée une longueur de caractères par une chaîne
  /// de substitution</summary>
  /// <param name="chaine"></param>
  /// <param name="index">la position de départ</param>
  /// <param name="longueur">nu longueur</param>
  /// <param name="nouvelleChaine">chaîne de substitution</param>
  /// <returns></returns>
  public static String ReplaceAtIndex(this String chaine, Int32 index, Int32 longueur, String nouvelleChaine)
  {
    return chaine.Partie(0, index) + nouvelleChaine + chaine.Partie(index + longueur);
  }

  /// <summary>Remplace un caractère à une position donnée dans une chaîne</summary>
  /// <param name="chaine"></param>
  /// <param name="index"></param>
  /// <param name="nouveauCaractere"></param>
  /// <returns></returns>
  public static String ReplaceAtIndex(this String chaine, Int32 index, Char nouveauCaractere)
  {
    return chaine.Partie(0, index) + nouveauCaractere + chaine.Partie(index + 1);
  }

  /// <summary>Remplace la première occurrence d'une chaîne par une autre</summary>
  /// <param name="chaine"></param>
  /// <param name="ancienneChaine"></param>
  /// <param name="nouvelleChaine"></param>
  /// <returns></returns>
  public static String ReplaceOnce(this String chaine, String ancienneChaine, String nouvelleChaine)
  {
    var i = chaine.IndexOf(ancienneChaine);
    if (i < 0)
      return chaine;
    return chaine.ReplaceAtIndex(i, ancienneChaine.Length, nouvelleChaine);
  }

  /// <summary>Remplace les occurences de caractère répétés pas un seul caractère</summary>
  /// <param name="chaine"></param>
  /// <param name="chaineAremplacer">caractère ou chaîne à supprimer dans les doublons</param>
  /// <param name="chaineRemplacante"></param>
  /// <returns></returns>
  public static string ReplaceDouble(this String chaine, String chaineAremplacer = " ", string chaineRemplacante = null)
  {
    return Regex.Replace(chaine, "(?:" + Regex.Escape(chaineAremplacer) + "){2,}", chaineRemplacante ?? chaineAremplacer);
  }

  /// <summary>Convertit une chaîne en base 64</summary>
  /// <param name="chaine"></param>
  /// <param name="encoding">encoding à utiliser (défaut CP1252)</param>
  /// <returns></returns>
  public static string ToBase64(this String chaine, Encoding encoding = null)
  {
    if (encoding == null)
      encoding = Encoding.GetEncoding(1252);
    return System.Convert.ToBase64String(chaine.ToByteArray(encoding));
  }

  /// <summary>Convertit une chaîne en Base64 en UTF8 mais peut générer des espaces en plus en fin de chaîne après décodage</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static String ToBase64UTF8(this String chaine)
  {
    return Convert.ToBase64String(chaine.ToByteArray(Encoding.UTF8));
  }
 
  /// <summary>Convertit une chaîne Base64 en tableau de bytes</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static byte[] FromBase64(this String chaine)
  {
    return Convert.FromBase64String(chaine);
  }

  /// <summary>Convertit une chaîne en base 64</summary>
  /// <param name="chaine"></param>
  /// <param name="encoding">encoding à utiliser (défaut CP1252)</param>
  /// <returns></returns>
  public static string FromBase64ToString(this String chaine, Encoding encoding = null)
  {
    if (encoding == null)
      encoding = Encoding.GetEncoding(1252);

    return Convert.FromBase64String(chaine).ToBinaryString(encoding);
  }

  /// <summary>Convertit une chaîne contenant un texte en UTF8 codé en Base64 en texte</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static String FromBase64ToStringUTF8(this String chaine)
  {
    return Convert.FromBase64String(chaine).ToBinaryString(Encoding.UTF8);
  }

  /// <summary>Conversion d'un chaine dans une base, cf. Wikipedia pour les bases</summary>
  /// <param name="chaine">la chaâne source dans la base initiale</param>
  /// <param name="baseInitiale"></param>
  /// <param name="caracteres"></param>
  /// <returns></returns>
  public static int DepuisBase(this string chaine, int baseInitiale, string caracteres = null)
  { 

    ExtensionInt.InitialiserCaracteresConversionBase(baseInitiale, ref caracteres);

    char[] chiffres = caracteres.ToCharArray();
    int resultat = 0;
    int numeroDePosition = 0;
    for (int positionDansMot = chaine.Length - 1; positionDansMot >= 0; positionDansMot--)
    {
      int val = Array.IndexOf(chiffres, chaine[positionDansMot]);
      if (val < 0 || val >= baseInitiale)
        throw new FormatException("Caractère non valide dans la chaîne");
      resultat += (val * (int)Math.Pow(baseInitiale, numeroDePosition));
      if (resultat < 0)
        throw new OverflowException();
      numeroDePosition++;
    }
    return resultat;
  }

  
  /// <summary>Vérifier si une chaine est un email valide</summary>
  /// <remarks>https://en.wikipedia.org/wiki/Email_address
  /// The local-part of the e-mail address may use any of these ASCII characters:
  /// - uppercase and lowercase Latin letters A to Z and a to z
  /// - digits 0 to 9
  /// - Special printable characters:
  /// - e.g. !#$%&'*+-/=?^_`{|}~; periods `.` are allowed. Many web sites don't allow the use of the + sign, because it can be used to defeat a block list.
  /// </remarks>
  /// <returns></returns>
  public static Boolean VerifierEmail(this String chaine)
  {
    const String caracteresALaGaucheDuSigneArobase = "[!#$%&'*+-/=?^_`.{|}~a-z0-9]";
    var regex = new Regex(Formateur.Chaine("^{0}+[@]{0}+[.][a-z]{{2,4}}$", caracteresALaGaucheDuSigneArobase));
    return regex.IsMatch(chaine.Minuscule());
  }

  /// <summary>Convertit une chaîne en UTF8</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static string VersUTF8(this String chaine)
  {
    return Encoding.UTF8.GetString(Encoding.Default.GetBytes(chaine));
  }

  /// <summary>Convertit une version en chaîne comparable</summary>
  /// <param name="chaine"></param>
  /// <returns></returns>
  public static string VersVersionComparable(this string chaine)
  {
    string reponse = string.Empty;
    foreach (string s in chaine.SepareePar("."))
      reponse += s.ToInteger().VersChaineAvecZero(10);
    return reponse.Completer(100, '0');
  }

  /// <summary>Formate une chaîne avec ses paramètres, après remplacement de {RC}, {RC2} et {TAB}</summary>
  /// <param name="chaine"></param>
  /// <param name="parametres"></param>
  /// <returns></returns>
  public static string Chaine(this string chaine, params object[] parametres)
  {
    return Formateur.Chaine(chaine, parametres);
  }

  /// <summary>Formate une chaîne avec ses paramètres, comme Chaine</summary>
  /// <param name="chaine"></param>
  /// <param name="parametres"></param>
  /// <returns></returns>
  public static string FormateAvec(this string chaine, params object[] parametres)
  {
    return Formateur.Chaine(chaine, parametres);
  }

  /// <summary>Formate une chaîne avec ses paramètres, en culture invariante</summary>
  /// <param name="chaine"></param>
  /// <param name="parametres"></param>
  /// <returns></returns>
  public static string FormatI(this string chaine, params object[] parametres)
  {
    return string.Format(CultureInfo.InvariantCulture, chaine, parametres);
  }

}
#endregion
}
