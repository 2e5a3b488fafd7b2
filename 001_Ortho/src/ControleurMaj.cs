/*
 * Connects the program to its web service once the menu shows, and offers the update that the
 * service announces. The connection tells the service about this machine (disk serial, system,
 * framework and program versions, number of players and games) and keeps its answer, which also
 * gives the voice install address; a service that can't be reached leaves the program as it is.
 * When the announced version is newer than the program's, the user is asked, then FenMaj downloads
 * the update with its gauge moving, the file is written to the temporary folder and started, and
 * the program ends. Abandonner, or closing the window, stops the download.
 */
using System;
using System.IO;
using Welteria.Tools;
using Ortho.Metier;

namespace Ortho
{
    public class ControleurMaj
    {
        #region Attributs

        private static readonly object _instanceLock = new object();
        private static ControleurMaj _instance;

        private bool _connecte;
        private bool _abandon;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Renvoie l'instance unique de l'attribut
        /// </summary>
        public static ControleurMaj Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ControleurMaj();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// The service's answer to the connection, null while there is none.
        /// </summary>
        public ConnexionResultat ConnexionResultat { get; private set; }

        #endregion

        #region Constructeur

        private ControleurMaj()
        {
        }

        #endregion

        #region Méthodes

        public void Connecter()
        {
            var connexionInfo = new ConnexionInfo
                                    {
                                        NumSerieDisque = Disque.NumeroDeSerie().ToInteger(),
                                        VersionOS = Systeme.Version(),
                                        VersionFramework = Systeme.VersionClr(),
                                        VersionLogiciel = Projet.Version,
                                        NbJoueurs = ControleurJoueurs.Instance.Joueurs.Count
                                    };
            foreach (var joueur in ControleurJoueurs.Instance.Joueurs)
                connexionInfo.NbParties += joueur.NbParties_;

            ConnexionResultat connexionResultat;
            try
            {
                ControleurServeur.Instance.CreerClientWebService(string.Empty, string.Empty);
                ControleurServeur.Instance.Connecter(connexionInfo, out connexionResultat);
            }
            catch (Exception)
            {
                return;
            }
            _connecte = true;
            ConnexionResultat = connexionResultat;

            if (connexionResultat.MajOk_ &&
                connexionResultat.MajDerniereVersion.VersVersionComparable().SuperieurStrict(Projet.Version.VersVersionComparable()) &&
                ControleurPrincipal.OuiNon(Txt.MajDispoOuiNon.Chaine(connexionResultat.MajDerniereVersion, Projet.Version)))
                Telecharger();
        }

        public void Deconnecter()
        {
            if (!_connecte)
                return;
            _connecte = false;
            try
            {
                ControleurServeur.Instance.Deconnecter();
            }
            catch (Exception)
            {
                // Le programme se termine de toute façon
            }
        }

        /// <summary>
        /// The download runs on the interface thread: the progress callback moves the gauge and
        /// lets the window's events through, so that Abandonner can be clicked meanwhile.
        /// </summary>
        private void Telecharger()
        {
            _abandon = false;
            using (var fenMaj = new FenMaj())
            {
                fenMaj.OnAbandonner = () =>
                    {
                        if (_abandon)
                            return;
                        _abandon = true;
                        fenMaj.Fermer();
                    };
                fenMaj.OnTelecharger = () =>
                    {
                        byte[] octets;
                        try
                        {
                            octets = ControleurServeur.Instance.RecupererMaj(requeteData =>
                                {
                                    fenMaj.PositionnerJauge((int)requeteData.ReponseTailleLue, (int)requeteData.ReponseTailleTotale);
                                    Projet.TraiterEvenements();
                                    if (_abandon)
                                        requeteData.Abandon = true;
                                });
                        }
                        catch (Exception e)
                        {
                            if (!_abandon)
                                ControleurPrincipal.Erreur(Txt.MajErreurTelechargement.Chaine(e.Message));
                            fenMaj.OnAbandonner();
                            return;
                        }
                        if (_abandon)
                            return;

                        var fichier = new Fichier(Path.Combine(Path.GetTempPath(), "OrthoMaj.exe"));
                        fichier.EcrireToutBinaire(octets);
                        if (!Executable.ExecuterFichier(fichier.NomComplet))
                        {
                            ControleurPrincipal.Erreur(Txt.MajErreurExecution.Chaine(fichier.NomComplet));
                            fenMaj.OnAbandonner();
                            return;
                        }
                        fenMaj.OnAbandonner();
                        ControleurPrincipal.Instance.Quitter();
                    };
                fenMaj.OuvrirModale();
            }
        }

        #endregion
    }
}
