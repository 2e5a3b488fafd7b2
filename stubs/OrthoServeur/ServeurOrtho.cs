/*
 * Stand-in for the program's web-service server, which is not part of the project: a small server
 * on this machine, built on Welteria.Tools.HttpServeur, that answers the five functions of
 * Ortho.Metier.ControleurServeur in the format of the Welteria.ToolsWs stand-in. Echo returns the
 * text; Connecter accepts the connection and announces the latest version and the voice install
 * address of its settings (empty when it has none); Deconnecter answers nothing; RecupererMaj sends
 * the bytes of the update file of its settings; EnvoyerCommentaire adds the comment to its
 * comments file as one CSV line (header first when the file is new). It checks no credentials.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Ortho.Metier;
using Welteria.Tools;
using Welteria.Tools.Db.Generique;
using Welteria.ToolsWs;

namespace Ortho.Serveur
{
    public class ServeurOrtho : HttpServeur
    {
        #region Attributs

        private readonly string _fichierCommentaires;
        private readonly string _fichierMaj;
        private readonly string _majDerniereVersion;
        private readonly string _urlInstallVoix;

        #endregion

        #region Constructeur

        public ServeurOrtho(string fichierCommentaires, string fichierMaj, string majDerniereVersion, string urlInstallVoix)
        {
            _fichierCommentaires = fichierCommentaires;
            _fichierMaj = fichierMaj;
            _majDerniereVersion = majDerniereVersion;
            _urlInstallVoix = urlInstallVoix;
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Any failure is answered as an error, so that the listening thread goes on.
        /// </summary>
        public override void Executer(HttpListenerContext contexte, byte[] data)
        {
            var fonction = string.Empty;
            string reponse;
            try
            {
                string[] entete;
                var datasIn = WsDatas.DepuisMessage(Encoding.ASCII.GetString(data), out entete);
                fonction = entete.Length > 1 ? entete[1] : string.Empty;
                reponse = Traiter(fonction, datasIn).VersMessage(WsClient.REPONSE_OK);
                Console.WriteLine("{0} : {1}", DateHeure.Maintenant.VersBase(true, true), fonction);
            }
            catch (Exception ex)
            {
                reponse = new WsDatas().VersMessage(WsClient.REPONSE_ERREUR, ex.Message);
                Console.WriteLine("{0} : {1} en erreur : {2}", DateHeure.Maintenant.VersBase(true, true), fonction, ex.Message);
            }
            try
            {
                Repondre(contexte, Encoding.ASCII.GetBytes(reponse));
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0} : réponse à {1} interrompue : {2}", DateHeure.Maintenant.VersBase(true, true), fonction, ex.Message);
            }
        }

        private WsDatas Traiter(string fonction, WsDatas datasIn)
        {
            var datasOut = new WsDatas();
            switch (fonction)
            {
                case "Echo":
                    return datasOut.SetData("echo", datasIn.GetString("echo", true), "softtext");

                case "Connecter":
                    var connexionInfo = datasIn.GetObjet<ConnexionInfo>("connexionInfo", true);
                    Console.WriteLine("Connexion de la version {0} ({1} joueur(s), {2} partie(s))", connexionInfo.VersionLogiciel, connexionInfo.NbJoueurs, connexionInfo.NbParties);
                    return datasOut.SetData("connexionResultat", new ConnexionResultat
                                                                     {
                                                                         ConnexionOk = true,
                                                                         MajDerniereVersion = _majDerniereVersion,
                                                                         UrlInstallVoix = _urlInstallVoix
                                                                     });

                case "Deconnecter":
                    return datasOut;

                case "RecupererMaj":
                    if (_fichierMaj == string.Empty)
                        throw new InvalidOperationException("Aucun fichier de mise à jour n'est proposé");
                    return datasOut.SetData("octets", File.ReadAllBytes(_fichierMaj));

                case "EnvoyerCommentaire":
                    Garder(datasIn.GetObjet<Commentaire>("commentaire", true));
                    return datasOut;

                default:
                    throw new InvalidOperationException("Fonction inconnue : " + fonction);
            }
        }

        private void Garder(Commentaire commentaire)
        {
            var ligne = File.Exists(_fichierCommentaires)
                            ? CsvParseur.CollectionnableVersCsv(commentaire, false)
                            : commentaire.VersCsv();
            File.AppendAllText(_fichierCommentaires, ligne + "\r\n", new UTF8Encoding(false));
        }

        #endregion
    }
}
