/*
 * Reads a drive's volume serial number through WMI and returns it as a decimal string, or
 * NUMERO_SERIE_ERREUR when anything fails.
 */
using System.Globalization;
using System.Management;

/////////////////////////////////////////////////////////////////////////////////////

namespace Welteria.Tools
{
    public class Disque
    {
        public const string NUMERO_SERIE_ERREUR = "DISK_SERIAL_NUMBER_FAIL";

        public static string NumeroDeSerie(string lettre = "")
        {
            // Without a letter, the drive of Projet.CheminBase is used; only Gauche(1) of it,
            // upper-cased, is kept.
            if (lettre == string.Empty)
                lettre = Projet.CheminBase;

            lettre = lettre.Gauche(1).ToUpper();

            try
            {
                using (var disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + lettre + ":\""))
                {
                    disk.Get();
                    // The hexadecimal serial is converted with HexaVersEntier and written with
                    // invariant decimal digits.
                    return disk["VolumeSerialNumber"].ToString().HexaVersEntier().ToString(CultureInfo.InvariantCulture);
                }
            }
            catch
            {
                return NUMERO_SERIE_ERREUR;
            }
        }
    }
}
