/*
 * Shows the about screen and sends its comments to the program's web service. Each display builds
 * a new panel, so a comment can be written afresh. Envoyer checks the address (VerifierEmail) and
 * the text, builds a Commentaire stamped with the time of sending and hands it to ControleurServeur;
 * each outcome is told through ControleurPrincipal.Erreur, and a comment sent marks the panel's
 * button. No login or password is known for the web service, so the client is made with empty ones.
 */
using System;
using Welteria.Tools;
using Ortho.Metier;

namespace Ortho
{
    public class ControleurApropos
    {
        #region Attributs

        private static readonly object _instanceLock = new object();
        private static ControleurApropos _instance;

        private PanneauApropos _panneauApropos;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Renvoie l'instance unique de l'attribut
        /// </summary>
        public static ControleurApropos Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ControleurApropos();
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region Constructeur

        private ControleurApropos()
        {
        }

        #endregion

        #region Méthodes

        public void Afficher()
        {
            if (_panneauApropos != null)
                _panneauApropos.Dispose();
            _panneauApropos = new PanneauApropos
                                  {
                                      OnEnvoyerCommentaire = Envoyer,
                                      OnRetournerMenu = ControleurPrincipal.Instance.AfficherMenu
                                  };
            ControleurPrincipal.Instance.Affecter(ref _panneauApropos);
        }

        private void Envoyer(string email, string texte)
        {
            if (!email.Trim().VerifierEmail())
            {
                ControleurPrincipal.Erreur(Txt.AproposErreurEmail);
                return;
            }
            if (texte.Trim() == string.Empty)
            {
                ControleurPrincipal.Erreur(Txt.AproposErreurTexte);
                return;
            }

            var commentaire = new Commentaire
                                  {
                                      Email = email.Trim(),
                                      Texte = texte.Trim(),
                                      DhEnvoi = DateHeure.Maintenant
                                  };
            try
            {
                ControleurServeur.Instance.CreerClientWebService(string.Empty, string.Empty);
                ControleurServeur.Instance.EnvoyerCommentaire(commentaire);
            }
            catch (Exception)
            {
                ControleurPrincipal.Erreur(Txt.AproposErreurEnvoi);
                return;
            }
            _panneauApropos.CommentaireEnvoye = true;
            ControleurPrincipal.Erreur(Txt.AproposEnvoiOk);
        }

        #endregion
    }
}
