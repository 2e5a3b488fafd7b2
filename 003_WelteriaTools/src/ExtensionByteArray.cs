using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Drawing;

namespace Welteria.Tools
{
    public static class ExtensionByteArray
    {
        public static byte[] Partie(this byte[] byteArray, int debut, int longueur)
        {
            if (longueur < 1 || debut < 0 || debut + longueur > byteArray.Length) return new byte[0];

            byte[] aRendre=new byte[longueur];
            for (int i = 0; i < longueur; i++) aRendre[i] = byteArray[i + debut];
            return aRendre;
        }

        public static string ToBinaryString(this byte[] byteArray, System.Text.Encoding encoding = null)
        {
            if (encoding == null) encoding = Encoding.GetEncoding(1252);
            if (byteArray != null) return encoding.GetString(byteArray);
            return string.Empty;
        }

        /// <summary>
        /// Crée une image à partir d'un tableau d'octets
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static Image ToImage(this byte[] byteArray)
        {
            if (byteArray == null || byteArray.Length == 0) return null;

            using (MemoryStream stream = new MemoryStream(byteArray))
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }

        public static string ToBase64(this byte[] byteArray)
        {
            if (byteArray != null) return Convert.ToBase64String(byteArray);            
            return string.Empty;
        }
                
        /// <summary>
        /// Extrait une certaine quantité d'octets à partir d'une position de départ
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="debut"></param>
        /// <param name="nombre"></param>
        /// <returns></returns>
        public static byte[] Extrait(this byte[] byteArray, int debut, int nombre)
        {
            if (byteArray == null) return null;
            if (debut + nombre > byteArray.Length) nombre = byteArray.Length - debut;
            byte[] aRendre = new byte[nombre];
            Buffer.BlockCopy(byteArray, debut, aRendre, 0, nombre);
            return aRendre;
        }

        /// <summary>
        /// Retourne la chaine de hachage SHA256 d'un tableau d'octets
        /// S'il est null, retourne une chaine vide et non null
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static string Sha256(this byte[] byteArray)
        {
            if (byteArray != null) return new SHA256Managed().ComputeHash(byteArray).VersHexa();
            return string.Empty;
        }

        /// <summary>
        /// Convertit un tableau d'octet en une chaine exadécimale
        /// </summary>
        /// <param name="byteArray"></param>
        /// <returns></returns>
        public static string VersHexa(this byte[] byteArray)
        {
            if (byteArray == null) return string.Empty;
            string aRendre = string.Empty;
            foreach (byte oct in byteArray) aRendre += string.Format("{0:x2}", oct);
            return aRendre;
        }

        /// <summary>
        /// Remplace tous les anciens octets par les nouveaux octets s'ils existent
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="anciensOctets"></param>
        /// <param name="nouveauxOctets"></param>
        /// <returns></returns>
        public static byte[] Replace(this byte[] byteArray, byte[] anciensOctets, byte[] nouveauxOctets, int nbRemplaceMax = 0)
        {
            if (byteArray == null) return null;
            
            bool toutEstRemplaceParLesPositions = anciensOctets.Length == nouveauxOctets.Length;
            int nbOctetsSupplementaires = nouveauxOctets.Length - anciensOctets.Length;

            for (int i = 0; i < byteArray.Length - (anciensOctets.Length - 1); i++)
            {
                for (int j = 0; j < anciensOctets.Length; j++)
                {
                    if (byteArray[i + j] != anciensOctets[j]) break;
                    if (j == anciensOctets.Length - 1)
                    {
                        if (toutEstRemplaceParLesPositions)
                        {
                            for (int k = 0; k < anciensOctets.Length; k++) byteArray[i + k] = nouveauxOctets[k];
                            i += (anciensOctets.Length - 1);
                        }
                        else
                        {
                            byte[] temp = new byte[byteArray.Length + nbOctetsSupplementaires];
                            Buffer.BlockCopy(byteArray, 0, temp, 0, i);
                            Buffer.BlockCopy(nouveauxOctets, 0, temp, i, nouveauxOctets.Length);
                            Buffer.BlockCopy(byteArray, i + anciensOctets.Length, temp, i + nouveauxOctets.Length, byteArray.Length - (i + anciensOctets.Length));
                            byteArray = temp;
                            i += (nouveauxOctets.Length - 1);
                        }

                        if (nbRemplaceMax != 0)
                        {
                            if (nbRemplaceMax == 1) return byteArray;
                            nbRemplaceMax--;
                        }
                    }
                }
            }
            return byteArray;
        }

        /// <summary>
        /// Remplace le premier groupe trouvé d'octets
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="anciensOctets"></param>
        /// <param name="nouveauxOctets"></param>
        /// <returns></returns>
        public static byte[] ReplaceOnce(this byte[] byteArray, byte[] anciensOctets, byte[] nouveauxOctets)
        {
            if (byteArray != null) return byteArray.Replace(anciensOctets, nouveauxOctets, 1);
            return null;
        }

        /// <summary>
        /// Teste si deux tableaux d'octets sont identiques
        /// </summary>
        /// <param name="byteArray"></param>
        /// <param name="octets"></param>
        /// <returns></returns>
        public static bool EstIdentique(this byte[] byteArray, byte[] octets)
        {
            return byteArray.SequenceEqual(octets);
        }
    }
}
