using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Welteria.Tools {
    /// <summary>
    /// Classe de cryptage de données.
    /// </summary>
    public class Cryptage {
        /// <summary>
        /// Type de cryptage par défaut.
        /// </summary>
        public const CryptageType CryptageTypeDefaut = CryptageType.Rijndael256;

        #region Hashage

        /// <summary>
        /// Créer un hash pour pour la chaine de caractères passée en paramètre.
        /// </summary>
        /// <param name="chaine">La chaine de caractères à hasher.</param>
        /// <param name="type">Le type de cryptage.</param>
        /// <returns>Un hash de la chaine de caractères passée en paramètre en minuscules.</returns>
        public static string CalculerHash( string chaine, HashType type = HashType.SHA256 ) {
            return BitConverter.ToString( CalculerHash( chaine.ToByteArray(), type ) ).Replace( "-", string.Empty ).Minuscule();
        }
        /// <summary>
        /// Créer un hash pour pour un tableau d'octets passé en paramètre.
        /// </summary>
        /// <param name="octets">Le tableau d'octets à hasher.</param>
        /// <param name="type">Le type de cryptage.</param>
        public static byte[] CalculerHash( byte[] octets, HashType type = HashType.SHA256 ) {
            HashAlgorithm hash;
            switch( type ) {
                case HashType.MD5:
                    hash = new MD5CryptoServiceProvider();
                    break;
                case HashType.SHA1:
                    hash = new SHA1Managed();
                    break;
                case HashType.SHA384:
                    hash = new SHA384Managed();
                    break;
                case HashType.SHA512:
                    hash = new SHA512Managed();
                    break;
                default:
                    hash = new SHA256Managed();
                    break;
            }
            return hash.ComputeHash( octets );
        }

        #endregion

        #region Cryptage des données

        private static byte[] CrypterDecrypter( byte[] octets, string password, bool cryptage, CryptageType cryptageType ) {
            byte[] salt = {
				0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10
			};
            byte[] iv = {
				0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18, 0x19, 0x1A, 0x1B, 0x1C, 0x1D, 0x1E, 0x1F, 0x20
			};

            try {
                using( var rm = new RijndaelManaged() ) {
                    rm.Mode = CipherMode.CBC;
                    rm.Padding = PaddingMode.Zeros;
                    switch( cryptageType ) {
                        case CryptageType.Rijndael128:
                            rm.BlockSize = 128;
                            break;
                        case CryptageType.Rijndael192:
                            rm.BlockSize = 192;
                            break;
                        case CryptageType.Rijndael256:
                            rm.BlockSize = 256;
                            break;
                        default:
                            throw new ToolsException( "Type de cryptage non géré." );
                    }
                    rm.KeySize = 256;
                    rm.Key = new Rfc2898DeriveBytes( password, salt ).GetBytes( rm.KeySize >> 3 );
                    rm.IV = new Rfc2898DeriveBytes( password, iv ).GetBytes( rm.BlockSize >> 3 );
                    rm.Padding = PaddingMode.PKCS7;

                    if( cryptage ) {
                        // Encrypt the data.
                        ICryptoTransform xform = rm.CreateEncryptor( rm.Key, rm.IV );
                        using( MemoryStream stream = new MemoryStream() ) {
                            using( CryptoStream cs = new CryptoStream( stream, xform, CryptoStreamMode.Write ) ) {
                                cs.Write( octets, 0, octets.Length );
                                cs.Close();
                                return stream.ToArray();
                            }
                        }
                    }
                    else {
                        // Decrypt the data.
                        ICryptoTransform xform = rm.CreateDecryptor( rm.Key, rm.IV );
                        using( MemoryStream stream = new MemoryStream( octets ) ) {
                            using( CryptoStream cs = new CryptoStream( stream, xform, CryptoStreamMode.Read ) ) {
                                byte[] resultat = new byte[octets.Length];
                                Array.Resize( ref resultat, cs.Read( resultat, 0, octets.Length ) );
                                return resultat;
                            }
                        }
                    }
                }
            }
            catch( Exception ex ) {
                throw new Exception( "L'algorithme d'encryptage a provoqué une erreur.", ex );
            }
        }

        /// <summary>
        /// Encrypte une chaine de caractères UTF8.
        /// </summary>
        /// <param name="chaine">La chaine à encrypter.</param>
        /// <param name="password">Le mot de passe à utiliser.</param>
        /// <param name="cryptageType">Le type de pryptage à utilisater. Par défaut Rijndael256.</param>
        /// <returns>La chaine encryptée.</returns>
        public static string Crypter( string chaine, string password, CryptageType cryptageType = CryptageType.Rijndael256 ) {
            return Crypter( chaine.ToByteArray(), password, cryptageType ).ToBinaryString();
        }
        /// <summary>
        /// Decrypte une chaine de caractères crypters en UTF8.
        /// </summary>
        /// <param name="chaine">La chaine à decrypter.</param>
        /// <param name="password">Le mot de passe à utiliser.</param>
        /// <param name="cryptageType">Le type de pryptage à utilisater. Par défaut Rijndael256.</param>
        /// <returns>La chaine decryptée.</returns>
        public static string Decrypter( string chaine, string password, CryptageType cryptageType = CryptageType.Rijndael256 ) {
            return Decrypter( chaine.ToByteArray(), password, cryptageType ).ToBinaryString();
        }
        /// <summary>
        /// Encrypte une chaine de caractères.
        /// </summary>
        /// <param name="octets">Le tableau d'octets à encrypter.</param>
        /// <param name="password">Le mot de passe à utiliser.</param>
        /// <param name="cryptageType">Le type de pryptage à utilisater. Par défaut Rijndael256.</param>
        /// <returns>Le tableau d'octets encrypté.</returns>
        public static byte[] Crypter( byte[] octets, string password, CryptageType cryptageType = CryptageType.Rijndael256 ) {
            return CrypterDecrypter( octets, password, true, cryptageType );
        }
        /// <summary>
        /// Decrypte un tableau d'octets crypters.
        /// </summary>
        /// <param name="octets">Le tableau d'octets à decrypter.</param>
        /// <param name="password">Le mot de passe à utiliser.</param>
        /// <param name="cryptageType">Le type de pryptage à utilisater. Par défaut Rijndael256.</param>
        /// <returns>Le tableau d'octets decrypté.</returns>
        public static byte[] Decrypter( byte[] octets, string password, CryptageType cryptageType = CryptageType.Rijndael256 ) {
            return CrypterDecrypter( octets, password, false, cryptageType );
        }

        /// <summary>
        /// Encrypte une chaine de caractères UTF8 puis l'encode en Base64.
        /// </summary>
        /// <param name="chaine">La chaine à encrypter.</param>
        /// <param name="password">Le mot de passe à utiliser.</param>
        /// <param name="cryptageType">Le type de pryptage à utilisater. Par défaut Rijndael256.</param>
        /// <returns>La chaine encryptée.</returns>
        public static string CrypterBase64( string chaine, string password, CryptageType cryptageType = CryptageType.Rijndael256 ) {
            return Crypter( chaine, password, cryptageType ).ToBase64();
        }
        /// <summary>
        /// Decrypte une chaine de caractères crypters en UTF8.
        /// </summary>
        /// <param name="chaine">La chaine à decrypter.</param>
        /// <param name="password">Le mot de passe à utiliser.</param>
        /// <param name="cryptageType">Le type de pryptage à utilisater. Par défaut Rijndael256.</param>
        /// <returns>La chaine decryptée.</returns>
        public static string DecrypterBase64( string chaine, string password, CryptageType cryptageType = CryptageType.Rijndael256 ) {
            return Decrypter( chaine.FromBase64(), password, cryptageType ).ToBinaryString();
        }
        /// <summary>
        /// Encrypte un tableau d'octets puis l'encode en Base64.
        /// </summary>
        /// <param name="octets">Le tableau d'octets à encrypter.</param>
        /// <param name="password">Le mot de passe à utiliser.</param>
        /// <param name="cryptageType">Le type de pryptage à utilisater. Par défaut Rijndael256.</param>
        /// <returns>Le tableau d'octets encrypté.</returns>
        public static string CrypterBinaireBase64( byte[] octets, string password, CryptageType cryptageType = CryptageType.Rijndael256 ) {
            return Crypter( octets, password, cryptageType ).ToBase64();
        }
        /// <summary>
        /// Decrypte un tableau d'octets crypters.
        /// </summary>
        /// <param name="chaine">La chaine à decrypter.</param>
        /// <param name="password">Le mot de passe à utiliser.</param>
        /// <param name="cryptageType">Le type de pryptage à utilisater. Par défaut Rijndael256.</param>
        /// <returns>Le tableau d'octets decrypté.</returns>
        public static byte[] DecrypterBinaireBase64( string chaine, string password, CryptageType cryptageType = CryptageType.Rijndael256 ) {
            return Decrypter( chaine.FromBase64(), password, cryptageType );
        }

        #endregion

    }
}
