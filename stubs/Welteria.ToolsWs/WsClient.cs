/*
 * Stand-in for WsClient of the maker's web-service library (Welteria.ToolsWs), which no registry
 * serves. Initialiser keeps the service's address and name and the callback, Identifier the
 * credentials, which go with every call (the server stand-in checks none). ExecuterClient posts
 * one call to the address through Welteria.Tools.Http, in the format of WsDatas: the header line
 * holds the service name, the function and the credentials, and the answer's header is "ok" or
 * "erreur" with the server's message. The progress callback receives the HttpRequeteData of the
 * exchange, so it sees the bytes read against the announced total and may set Abandon; the
 * callback of Initialiser is told when the sending starts, when the answer starts to arrive and
 * when the call ends.
 */
using System;
using System.Net;
using Welteria.Tools;

namespace Welteria.ToolsWs
{
    public class WsClient
    {
        #region Types

        public enum CallBackType
        {
            Message,
            DemarrageDownload,
            DemarrageUpload,
            Fin
        }

        public class CallBackDonnees
        {
            public CallBackType CallbackType { get; internal set; }
        }

        #endregion

        #region Attributs

        internal const string REPONSE_OK = "ok";
        internal const string REPONSE_ERREUR = "erreur";

        private string _url;
        private string _wsNom;
        private Action<CallBackDonnees> _callBack;
        private string _login = string.Empty;
        private string _password = string.Empty;
        private string _complement = string.Empty;

        #endregion

        #region Méthodes

        /// <summary>
        /// The second argument is not used by this stand-in; the program passes null.
        /// </summary>
        public void Initialiser(string url, object options, string wsNom, Action<CallBackDonnees> callBack)
        {
            _url = url;
            _wsNom = wsNom;
            _callBack = callBack;
        }

        public void Identifier(string login, string password, string complement)
        {
            _login = login ?? string.Empty;
            _password = password ?? string.Empty;
            _complement = complement ?? string.Empty;
        }

        public bool ExecuterClient(string fonction, WsDatas datasIn, out WsDatas datasOut, HttpProgressDelegate httpProgressDelegate, bool lanceException)
        {
            datasOut = new WsDatas();
            try
            {
                var etape = HttpEtape.Initialisation;
                HttpProgressDelegate suivi = requeteData =>
                    {
                        if (etape == HttpEtape.Initialisation && requeteData.Etape != HttpEtape.Initialisation)
                        {
                            etape = HttpEtape.Emission;
                            Signaler(CallBackType.DemarrageUpload);
                        }
                        if (etape == HttpEtape.Emission && requeteData.Etape == HttpEtape.Reception)
                        {
                            etape = HttpEtape.Reception;
                            Signaler(CallBackType.DemarrageDownload);
                        }
                        if (httpProgressDelegate != null)
                            httpProgressDelegate(requeteData);
                    };

                var http = new Http();
                var message = datasIn.VersMessage(_wsNom, fonction, _login, _password, _complement);
                if (!http.ExecuterRequetePostAsync(_url, message, suivi))
                    throw new WebException(Formateur.Chaine("Le service web {0} n'a pas pu être joint ({1}) : {2}", _wsNom, fonction,
                                                            http.MsgErreur == string.Empty ? "échange abandonné" : http.MsgErreur));

                string[] entete;
                datasOut = WsDatas.DepuisMessage(http.Reponse, out entete);
                if (entete[0] != REPONSE_OK)
                    throw new InvalidOperationException(Formateur.Chaine("Le service web {0} a répondu une erreur ({1}) : {2}", _wsNom, fonction,
                                                                         entete.Length > 1 ? entete[1] : string.Empty));
                return true;
            }
            catch (Exception)
            {
                if (lanceException)
                    throw;
                return false;
            }
            finally
            {
                Signaler(CallBackType.Fin);
            }
        }

        private void Signaler(CallBackType type)
        {
            if (_callBack != null)
                _callBack(new CallBackDonnees { CallbackType = type });
        }

        #endregion
    }
}
