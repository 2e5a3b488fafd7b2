/*
 * Reads optional developer test settings from section Test of dev\welteria-test.ini at the root
 * Disque reports for the Windows folder. The file's presence is checked once, on the first read,
 * and sets Actif; while inactive, every read returns its default.
 */
namespace Welteria.Tools
{
    using System;

    public static class FichierIniTest
    {
        private const string FICHIER_TEST_INI = @"{0}dev\welteria-test.ini";

        /// <summary>
        /// Set once Tester has looked for the file, so the check runs only once per process.
        /// </summary>
        private static bool _initOk;
        private static string _nomFichierIni;

        public static bool Actif
        {
            get;
            set;
        }

        static FichierIniTest()
        {
            _initOk = false;
            Actif = false;
        }

        private static bool Tester()
        {
            if (!_initOk)
            {
                _initOk = true;

                _nomFichierIni = string.Format(FICHIER_TEST_INI, Repertoire.GetRepertoireStandard(Environment.SpecialFolder.Windows).Disque);
                // Overwrites any value given to Actif before the first read; afterwards Actif
                // alone decides, and setting it true without the file makes FichierIni create an
                // empty one.
                Actif = Fichier.Existe(_nomFichierIni);
            }

            return Actif;
        }

        public static string Lire(string rubrique, string valeurDefaut = "")
        {
            if (!Tester())
            {
                return valeurDefaut;
            }

            // A new FichierIni per call, so each read sees the file's current content.
            var fichierIni = new Welteria.Tools.FichierIni(_nomFichierIni);
            return fichierIni.Lire("Test", rubrique, valeurDefaut);
        }

        public static bool LireBool(string rubrique, bool valeurDefaut = false)
        {
            return Lire(rubrique, valeurDefaut ? "1" : "0") == "1";
        }

        public static int LireInt(string rubrique, int valeurDefaut = 0)
        {
            return Lire(rubrique, valeurDefaut.ToStringI()).ToInteger();
        }
    }
}
