using Welteria.Tools;
using System.Windows.Forms;

namespace Ortho.Generique
{
    public static class Extensions
    {
        public static int CompterAccents(this string chaine)
        {
            int total = 0;

            string motHommeData = chaine.Majuscule();
            for (int i = 0; i < motHommeData.Length; i++)
            {
                if (motHommeData[i] < 'A' || motHommeData[i] > 'Z') total++;
            }

            return total;
        }
    }
}
