/*
 * CompterAccents counts each character of the Majuscule form outside 'A' to 'Z', so digits, spaces
 * and punctuation count too.
 */
using Welteria.Tools;
using System.Windows.Forms;

namespace Ortho.Generique
{
    public static class Extensions
    {
        public static int CompterAccents(this string chaine)
        {
            int total = 0;

            string chaineMajuscule = chaine.Majuscule();
            for (int i = 0; i < chaineMajuscule.Length; i++)
            {
                if (chaineMajuscule[i] < 'A' || chaineMajuscule[i] > 'Z') total++;
            }

            return total;
        }
    }
}
