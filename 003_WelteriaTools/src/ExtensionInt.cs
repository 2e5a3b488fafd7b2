using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace Welteria.Tools
{
  public static class ExtensionInt
  {
    public static bool Dans(this int entier, params int[] elements)
    {
      return elements.Any(element => element == entier);
    }

    /// <summary>
    /// Converti un entier en chaîne de caractères de la taille demandée en remplissant avec des caractères zéros si besoin.
    /// </summary>
    /// <param name="entier"></param>
    /// <param name="taille"></param>
    /// <returns></returns>
    public static string VersChaineAvecZero(this int entier, int taille)
    {
      return entier.ToString(new string('0', taille)).Droite(taille);
    }

    /// <summary>
    /// Converti un entier en chaîne de caractères sous sa forme hexadécimale minuscule.
    /// </summary>
    /// <param name="entier"></param>
    /// <returns></returns>
    public static string VersHexa(this int entier)
    {
      return string.Format("{0:x}", entier);
    }

    /// <summary>
    /// Converti un entier en chaîne de caractères sous sa forme hexadécimale minuscule.
    /// Donne une taille fixe si besoin (rempli des zéros ou retire des caractères à gauche)
    /// </summary>
    /// <param name="entier"></param>
    /// <param name="taille"></param>
    /// <returns></returns>
    public static string VersHexa(this int entier, int taille)
    {
      return string.Format("{0:x" + taille + "}", entier).Droite(taille);
    }

    public static string ToStringI(this int entier)
    {
      return entier.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
    }

    internal static void InitialiserCaracteresConversionBase(int baseCible, ref string caracteres)
    {
      if (baseCible < 2) throw new ToolsException("La base cible n'est pas valide (doit valoir 2 ou plus).");
      if (caracteres == null)
      {
        if (baseCible > 62) throw new ToolsException("La base cible n'est pas valide (doit valoir 62 ou moins).");
      }
      else
      if (caracteres.Length != baseCible) throw new ToolsException("Le nombre de caractères reçus ne correspond pas à la base cible.");
      if (caracteres == null) caracteres = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz".Gauche(baseCible);
    }

    /// <summary>
    /// Converti un entier en une chaîne de caractères dans la base entière indiquée. Les caractères peuvent être précisés, sinon les caractères utilisés
    /// sont le chiffres puis les majuscules du modes de const puis les minuscules. Il faut indique la base (taille de la chaîne de caractères).
    /// </summary>
    /// <param name="entier"></param>
    /// <param name="baseCible"></param>
    /// <param name="caracteres"></param>
    /// <returns></returns>
    public static string VersBase(this int entier, int baseCible, string caracteres = null)
    {
      InitialiserCaracteresConversionBase(baseCible, ref caracteres);
      if (entier == 0) return caracteres[0].ToString();
      var result = new StringBuilder();
      while (entier > 0)
      {
        int v = entier % baseCible;
        result.Insert(0, caracteres[v]);
        entier /= baseCible;
      }
      return result.ToString();
    }

    public static T VersEnum<T>(this int entier)
    {
      return (T)Enum.ToObject(typeof(T), entier);
    }

    public static char VersChar(this int entier)
    {
      return ((char)entier).ToString(CultureInfo.InvariantCulture)[0];
    }

    /// <summary>
    /// Retourne l'état du bit indiqué.
    /// </summary>
    /// <param name="bit"></param>
    /// <returns>0 pour le bit démarrant à droite</returns>
    public static bool GetBit(this int entier, int bit)
    {
      return ((entier >> bit) & 1) == 1;
    }

    /// <summary>
    /// Positionne le bit indiqué à 1.
    /// </summary>
    /// <param name="bit">0 pour le bit démarrant à droite</param>
    /// <returns></returns>
    public static int SetBitOn(this int entier, int bit)
    {
      return entier | (1 << bit);
    }

    /// <summary>
    /// Positionne le bit indiqué à 0.
    /// </summary>
    /// <param name="bit">0 pour le bit démarrant à droite</param>
    /// <returns></returns>
    public static int SetBitOff(this int entier, int bit)
    {
      return entier & ~(1 << bit);
    }

    /// <summary>
    /// Si le bit était à 0 le passe à 1, si le bit était à 1 le passe à 0.
    /// </summary>
    /// <param name="bit">0 pour le bit démarrant à droite</param>
    /// <returns></returns>
    public static int SwitchBit(this int entier, int bit)
    {
      if (entier.GetBit(bit)) return entier.SetBitOff(bit);
                        else return entier.SetBitOn(bit);
    }
  }
}
