/*
 * Carries the outcome of a connection: a success flag, a URL with login and password under the Mnr
 * prefix, a script code, an update version string and a voice-install URL.
 */
using Welteria.Tools.Db.Collection;

namespace Ortho.Metier
{
    public class ConnexionResultat : Collectionnable
    {
        //--/////--------------------------------------------- PROPRIETES
        
        override public int Id { get; set; }

        public bool ConnexionOk { get; set; }

        public string MnrUrl { get; set; }
        public string MnrLogin { get; set; }
        public string MnrPassword { get; set; }
        public string ScriptCode { get; set; }
        public string MajDerniereVersion { get; set; }

        public string UrlInstallVoix { get; set; }
        
        /// <summary>
        /// Each of the three _Ok flags only tests that its field differs from an empty string, so
        /// it turns true once that field is set; a null field also makes it true.
        /// </summary>
        public bool MnrOk_ { get { return MnrUrl != string.Empty; } }
        public bool ScriptOk_ { get { return ScriptCode != string.Empty; } }
        public bool MajOk_ { get { return MajDerniereVersion != string.Empty; } }

        //--/////--------------------------------------------- CONSTRUCTEURS

        public ConnexionResultat()
        {
            Id = 0;
            ConnexionOk = false;
            UrlInstallVoix = MnrUrl = MnrLogin = MnrPassword = ScriptCode = MajDerniereVersion = string.Empty;
        }
    }
}
