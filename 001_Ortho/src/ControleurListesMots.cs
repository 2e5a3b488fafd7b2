/*
 * Keeps the in-memory collection of word lists in step with one text file per list in the
 * configured folder. ChargerTout rebuilds the collection from the folder's .txt files, reading
 * each file's header and phrase lines, and Enregistrer writes back only lists flagged as modified.
 * The panel built here calls back into Creer, Modifier, Supprimer and RetournerMenu, and the first
 * two open the title dialog with Verifier as its check. Renames and deletions touch the file at
 * once, while content reaches disk when EnregistrerTout runs.
 */
using System;
using Welteria.Tools;
using Ortho.Generique;
using Ortho.Metier;
using Ortho.Properties;

namespace Ortho
{
    public class ControleurListesMots
    {
        #region Attributs

        private static readonly object _instanceLock = new object();
        private static ControleurListesMots _instance;

        /// <summary>
        /// Header keys, matched in lower case on reading; a written header looks like
        /// ;[creationdatetime=…,updatedatetime=…,status=1].
        /// </summary>
        private const string PARAM_CREATION_DATETIME = "creationdatetime";
        private const string PARAM_MODIF_DATETIME = "updatedatetime";
        private const string PARAM_ACTIF = "status";

        private readonly ListesMots _listesMots;

        private PanneauListeMots _panneauMots;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Renvoie l'instance unique de l'attribut
        /// </summary>
        public static ControleurListesMots Instance
        {
            // Created lazily under a lock, so concurrent first calls still share one instance.
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ControleurListesMots();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Builds a new list on each call, holding the phrases of active lists only, in collection
        /// order.
        /// </summary>
        public ListeString Phrases
        {
            get
            {
                var listePhrases = new ListeString();
                foreach (var listeMots in _listesMots)
                    if (listeMots.Actif)
                        foreach (var phrase in listeMots.Phrases)
                            listePhrases.Add(phrase);
                return listePhrases;
            }
        }

        /// <summary>
        /// Counts phrases in every list, active or not; NbMotsActifs applies the same count to
        /// active lists only.
        /// </summary>
        public int NbMots
        {
            get
            {
                var nbMots = 0;
                foreach (var listeMots in _listesMots)
                    nbMots += listeMots.Phrases.Count;
                return nbMots;
            }
        }

        public int NbMotsActifs
        {
            get
            {
                var nbMots = 0;
                foreach (var listeMots in _listesMots)
                    if (listeMots.Actif)
                        nbMots += listeMots.Phrases.Count;
                return nbMots;
            }
        }

        #endregion

        #region Constructeur

        private ControleurListesMots()
        {
            _listesMots = new ListesMots();
            _panneauMots = new PanneauListeMots
                               {
                                   ListesMots = _listesMots,
                                   OnCreer = Creer,
                                   OnModifier = Modifier,
                                   OnSupprimer = Supprimer,
                                   OnRetournerMenu = RetournerMenu,
                               };
        }

        #endregion

        #region Méthodes

        public void Afficher()
        {
            ControleurPrincipal.Instance.Affecter(ref _panneauMots);
        }

        /// <summary>
        /// Normalises the candidate's title in place (trimmed, made fit for a file name, initial
        /// capital), so the caller keeps the cleaned title. It fails on an empty result, or when
        /// another list's title matches once both are lowered and stripped of accents and
        /// punctuation. The original list is skipped, so keeping one's own title passes.
        /// </summary>
        public bool Verifier(ListeMots listeMotsOriginale, ListeMots listeMotsAVerifier)
        {
            listeMotsAVerifier.Titre =
                Fichier.CorrigerNom(listeMotsAVerifier.Titre.Trim()).MajusculeInitiale(true);

            if (listeMotsAVerifier.Titre == string.Empty)
            {
                ControleurPrincipal.Erreur(Txt.ListeMotsErreurTitreVide);
                return false;
            }

            foreach (var listeMots in _listesMots)
                if (listeMots != listeMotsOriginale)
                    if (listeMots.Titre.Minuscule().SansAccent().SansPonctuation() ==
                        listeMotsAVerifier.Titre.Minuscule().SansAccent().SansPonctuation())
                    {
                        ControleurPrincipal.Erreur(Txt.ListeMotsErreurTitreExistant);
                        return false;
                    }
            return true;
        }

        /// <summary>
        /// A new list starts active and joins the collection, selected in the panel, only when the
        /// dialog was validated.
        /// </summary>
        private void Creer()
        {
            // Création
            var nouvelleListeMots = new ListeMots
                              {
                                  Actif = true
                              };

            // Modification
            using (var fenetre = new FenListeMotsFiche(nouvelleListeMots) { OnVerifier = Verifier })
            {
                fenetre.OuvrirModale();
                if (fenetre.SaisieOk)
                {
                    _listesMots.Add(nouvelleListeMots);
                    _panneauMots.ListeMotsSelection = nouvelleListeMots;
                }
            }
        }

        private void Modifier()
        {
            var listeMots = _panneauMots.ListeMotsSelection;
            if (listeMots == null)
                return;

            using (var fenetre = new FenListeMotsFiche(listeMots) { OnVerifier = Verifier })
            {
                // Récupérer le fichier actuel avant modification
                var fichierActuel = ObtenirFichier(listeMots);
                
                fenetre.OuvrirModale();
                if (fenetre.SaisieOk)
                {
                    try
                    {
                        // The dialog has already copied the new title into listeMots, so
                        // ObtenirFichier now yields the new path while fichierActuel still names
                        // the old one. A failure is reported, but the in-memory title stays
                        // changed.
                        fichierActuel.Renommer(ObtenirFichier(listeMots).NomComplet);
                    }
                    catch (Exception e)
                    {
                        ControleurPrincipal.Erreur(Txt.ListeMotsErreurEnregistrement.Chaine(e.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the file before removing the list, so if deletion
        /// throws, the list stays in the collection and an error is shown.
        /// </summary>
        private void Supprimer()
        {
            var listeMots = _panneauMots.ListeMotsSelection;
            if (listeMots == null)
                return;

            if (!ControleurPrincipal.OuiNon(Txt.ListeMotsQuestionSupprimer.Chaine(listeMots.Titre)))
                return;

            try
            {
                ObtenirFichier(listeMots).Supprimer();
                _listesMots.Remove(listeMots);
            }
            catch (Exception e)
            {
                ControleurPrincipal.Erreur(Txt.ListeMotsErreurSuppression.Chaine(e.Message));
            }
        }

        /// <summary>
        /// The title comes from the file name without its extension. A read failure is reported and
        /// yields an empty list under that title instead of skipping the file.
        /// </summary>
        private ListeMots Charger(Fichier fichier)
        {
            var listeMots = new ListeMots { Titre = fichier.NomSeulSansExtension };                

            string texte;
            try
            {
                texte = fichier.LireTout();
            }
            catch (Exception e)
            {
                ControleurPrincipal.Erreur(Txt.ListeMotsErreurLecture.Chaine(e.Message));
                return listeMots;
            }

            foreach (var phrase in texte.SepareeParSautDeLigne())
            {
                var phraseNettoyee = phrase.Trim();
                // Lines starting with ; carry settings between [ and ] as comma-separated
                // key=value pairs; keys are trimmed and lowered, and unknown ones are ignored. For
                // example, ;[status=0] makes the list inactive, since only the value 1 counts as
                // active.
                if (phraseNettoyee.CommencePar(";"))
                {
                    phraseNettoyee = phraseNettoyee.Entre("[", "]");
                    foreach (var complement in phraseNettoyee.SepareeParVirgule())
                    {
                        var param = complement.Avant("=").Trim().Minuscule();
                        var arg = complement.Apres("=").Trim();
                        switch (param)
                        {
                            case PARAM_CREATION_DATETIME:
                                listeMots.DateTimeCreation = arg.VersDateTime();
                                break;
                            case PARAM_MODIF_DATETIME:
                                listeMots.DateTimeModif = arg.VersDateTime();
                                break;
                            case PARAM_ACTIF:
                                listeMots.Actif = arg.ToInteger() == 1;
                                break;
                        }
                    }
                }
                else
                    if (phraseNettoyee != string.Empty)
                        listeMots.Phrases.Add(phrase);
            }

            return listeMots;
        }

        /// <summary>
        /// Clears first, so a failure to list the folder leaves the collection empty after the
        /// error is shown. Only *.txt files directly in the folder are read.
        /// </summary>
        public void ChargerTout()
        {
            _listesMots.Clear();
            string[] fichiers;
            try
            {
                fichiers = Repertoire.RecupererFichiers(ControleurParametres.Instance.RepListeMots.Chemin, "*.txt", false);
            }
            catch (Exception e)
            {
                ControleurPrincipal.Erreur(Txt.ListeMotsErreurListe.Chaine(e.Message));
                return;
            }

            foreach (var fichier in fichiers)
                _listesMots.Add(Charger(new Fichier(fichier)));
        }

        /// <summary>
        /// The folder path is joined to the title with no separator added, so it must end with one:
        /// folder Listes\ and title Animaux give Listes\Animaux.txt.
        /// </summary>
        private Fichier ObtenirFichier(ListeMots listeMots)
        {
            return new Fichier("{0}{1}.txt".Chaine(ControleurParametres.Instance.RepListeMots.Chemin, Fichier.CorrigerNom(listeMots.Titre.Trim())));
        }

        /// <summary>
        /// Rewrites the whole file only for lists flagged Modif: the header first, then one phrase
        /// per line, joined with CRLF. The flag is cleared once the file is written; when the write
        /// fails, an error is shown and the list stays flagged for the next save.
        /// </summary>
        private void Enregistrer(ListeMots listeMots)
        {
            if (!listeMots.Modif)
                return;

            var header = ";[{0}={1},{2}={3},{4}={5}]".Chaine(PARAM_CREATION_DATETIME, listeMots.DateTimeCreation.VersBase(),
                                                             PARAM_MODIF_DATETIME, listeMots.DateTimeModif.VersBase(),
                                                             PARAM_ACTIF, listeMots.Actif? "1": "0");
            try
            {
                ObtenirFichier(listeMots).EcrireTout(header + "\r\n" + string.Join("\r\n", listeMots.Phrases));
                listeMots.Modif = false;
            }
            catch (Exception e)
            {
                ControleurPrincipal.Erreur(Txt.ListeMotsErreurEnregistrement.Chaine(e.Message));
            }
        }

        public void EnregistrerTout()
        {
            foreach (var listeMots in _listesMots)
                Enregistrer(listeMots);
        }

        /// <summary>
        /// Pending modifications are written before control returns to the menu.
        /// </summary>
        private void RetournerMenu()
        {
            EnregistrerTout();
            ControleurPrincipal.Instance.AfficherMenu();
        }

        /// <summary>
        /// Returns the live collection itself, not a copy.
        /// </summary>
        public object ObtenirDataSource()
        {
            return _listesMots;
        }

        /// <summary>
        /// Exact, case-sensitive title match. With premiereSiNonTrouvee, a miss falls back to the
        /// first list; null comes back only when the fallback is off or the collection is empty.
        /// </summary>
        public ListeMots ChercherParTitre(string titre, bool premiereSiNonTrouvee)
        {
            foreach (var listeMots in _listesMots)
                if (listeMots.Titre == titre)
                    return listeMots;
            if ((premiereSiNonTrouvee) && (_listesMots.Count > 0))
                return _listesMots[0];
            return null;
        }

        #endregion
    }
}
