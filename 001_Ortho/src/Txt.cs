/*
 * Holds every user-facing French message as static string fields, grouped into regions by screen,
 * and code elsewhere reads them directly. Many are templates. Some carry numbered slots such as
 * {0} and {1} for values the caller supplies. Others use bracket markers such as [%] and [s], the
 * form that PanneauParametres passes to Plurialiser with a count. The tokens {RC} and {RC2} appear
 * inside many messages and are left unresolved here, so whatever displays a message must handle
 * them.
 */
namespace Ortho
{
    public static class Txt
    {
        #region A propos

        /// <summary>
        /// Uses the same bracket markers as the settings templates, with no alternatives inside
        /// [%].
        /// </summary>
        public static string AproposCaracteresRestants = "[%] caractère[s] restant[s]";

        public static string AproposErreurEmail = "Votre adresse email doit être renseignée et valide.";

        public static string AproposErreurTexte = "Le texte du commentaire doit être correctement renseigné.";

        public static string AproposErreurEnvoi = "Nous sommes désolés, votre commentaire n'a pas pu être envoyé.{RC2}" +
                                                  "Vérifiez votre connexion à internet, et tentez de nouveau l'envoi.";

        public static string AproposEnvoiOk = "Merci, votre commentaire nous a bien été transmis.";

        public static string AproposCommentaireEnvoyer = "Envoyer le commentaire";

        public static string AproposCommentaireOk = "Commentaire envoyé";

        /// <summary>
        /// Its only slot {0} takes the version value.
        /// </summary>
        public static string AproposVersion = "Version {0}";

        #endregion

        #region Jeu

        /// <summary>
        /// The quoted button name matches the text of btnInstallerVoix on the settings panel, apart
        /// from its capital letter.
        /// </summary>
        public static string JeuSelectionnerVoix =
            "Sélectionnez une voix de synthèse à utiliser.{RC2}" +
            "Si aucune voix de synthèse française n'est disponible, cliquez sur \"installer des voix de synthèse.\"";

        /// <summary>
        /// Points the user to the "Listes de mots" entry of the menu.
        /// </summary>
        public static string JeuErreurAucunMot =
            "Veuillez préalablement définir au moins une liste contenant des mots.{RC2}" +
            "Si c'est déjà le cas, assurez-vous qu'au moins une liste soit indiquée comme étant à utiliser.{RC2}" +
            "Pour cela, allez dans \"Listes de mots\" depuis le menu.";

        public static string JeuQuestionAbandonner = "Abandonner la partie en cours ?";

        public static string JeuPrononcerPartiePasCommencee = "La partie n'est pas commencée.";

        public static string JeuPrononcerPartiePause = "La partie est en pause.";

        public static string JeuPrononcerCommentSecrit = "Écris :";

        /// <summary>
        /// Has two slots: {0} for the word and {1} for the example. JeuPrononcerMotSansExemple
        /// keeps only {0}, so both templates can take the same first argument.
        /// </summary>
        public static string JeuPrononcerMotAvecExemple = "{0}, dans : {1}";

        public static string JeuPrononcerMotSansExemple = "{0}";

        public static string JeuPrononcerEpeler = "Le mot s'écrit :";

        public static string JeuGrossierExclamation = "Ne soyez pas grossier !";

        /// <summary>
        /// {0} receives the text placed before "toi-même".
        /// </summary>
        public static string JeuGrossierToiMeme = "{0} toi-même !";

        public static string JeuPartieCommence = "{0}, la partie commence.";

        public static string JeuPartiePause = "Le jeu est en pause.";

        public static string JeuPartieReprend = "Le jeu reprend.";

        /// <summary>
        /// Uses the same bracket markers as the settings templates, and the count placed in it is
        /// the player's points.
        /// </summary>
        public static string JeuPartieTerminee = "La partie est terminée. Tu as [%] point[s].";

        public static string JeuJouer = "Jouer";

        public static string JeuReprendre = "Reprendre";

        public static string JeuPause = "Pause";

        #endregion

        #region Joueurs

        public static string JoueursTitre = "Records";

        public static string JoueursErreurDonneesCorrompues = "Les données mémorisées pour ce joueur sont corrompues.";

        /// <summary>
        /// The error detail goes into {0}, after {RC}. The same layout is used by
        /// JoueursErreurSupprimer and by the ListeMots read, list and save errors.
        /// </summary>
        public static string JoueursErreurListe = "Impossible d'obtenir la liste des joueurs.{RC}{0}";

        public static string JoueursErreurPrenomVide = "Le prénom du joueur doit être renseigné.";

        public static string JoueursErreurPrenomExistant = "Un joueur ayant  le même prénom existe déjà.";

        public static string JoueursErreurSupprimer = "Impossible de supprimer le joueur.{RC}{0}";

        /// <summary>
        /// {0} receives the player shown between the heading and the confirmation question.
        /// </summary>
        public static string JoueursQuestionSupprimer =
            "Joueur :{RC}" +
            "{0}{RC2}Confirmez-vous la suppression définitive de ce joueur ?";

        #endregion

        #region Listes de mots

        public static string ListeMotsErreurTitreVide = "Le titre de la liste doit être renseigné.";

        public static string ListeMotsErreurTitreExistant = "Le titre de la liste est déjà utilisé par une autre liste.";

        public static string ListeMotsErreurLecture = "Impossible de lire la liste de mots.{RC}{0}";

        public static string ListeMotsErreurListe = "Impossible d'obtenir la liste des listes de mots.{RC}{0}";

        public static string ListeMotsErreurSuppression = "Erreur lors de la suppression de la liste{RC2}{0}";

        public static string ListeMotsErreurEnregistrement = "Impossible d'enregistrer la liste de mots dans le fichier.{RC}{0}";

        /// <summary>
        /// {0} receives the word list shown before the confirmation question.
        /// </summary>
        public static string ListeMotsQuestionSupprimer =
            "Liste de mots :{RC}" +
            "{0}{RC2}Confirmez-vous la suppression définitive de cette liste ?";

        /// <summary>
        /// Tells users the list entry format: one word per line, or an example sentence with the
        /// target word in parentheses. Only checked lists are used in the next game.
        /// </summary>
        public static string ListeMotsUsage =
            "USAGE :{RC2}" +
            "Sélectionnez une liste de mots, puis saisissez les mots de la liste dans la zone blanche \"Mots de la liste\".{RC2}" +
            "Entrez un seul mot par ligne.{RC2}" +
            "Vous pouvez entrer une phrase d'exemple à la place d'un simple mot. Pour cela, mettez le mot à orthographier entre parenthèses dans la phrase.{RC2}" +
            "Exemple :{RC}" +
            "Ceci est un (exemple) de phrase.{RC2}" +
            "Seules les listes cochées seront utilisées dans la prochaine partie. Cochez ou décochez des listes en cliquant dans la colonne \"X\".";

        #endregion

        #region Maj

        /// <summary>
        /// {0} is the available version and {1} is the current one, in that order.
        /// </summary>
        public static string MajDispoOuiNon =
            "La version {0} du logiciel est disponible.{RC}" +
            "(votre version actuelle est la version {1}).{RC2}" +
            "Désirez-vous installer la nouvelle version ?";

        /// <summary>
        /// {0} receives the error text from the failed download. MajErreurExecution follows the
        /// same pattern for a failed launch.
        /// </summary>
        public static string MajErreurTelechargement =
            "Le téléchargement de la mise à jour a échoué.{RC2}" +
            "Erreur :{RC}{0}";

        public static string MajErreurExecution =
            "Erreur lors du lancement du programme de mise à jour.{RC2}" +
            "Erreur :{RC}{0}";
        
        #endregion

        #region Message

        public static string MessageOk = "Ok";

        #endregion

        #region Parametres

        /// <summary>
        /// PanneauParametres passes this the duration slider value, 1 to 30, so the count is never
        /// zero and [%] offers one alternative.
        /// </summary>
        public static string ParametresDureePartie = "Durée d'une partie : [%|une] minute[s]";

        /// <summary>
        /// Passed the display slider value, 0 to 50. Because zero is possible, [%] here lists two
        /// alternatives, while the duration template lists one.
        /// </summary>
        public static string ParametresDureeAffichage = "Affichage préalable des mots : [%|un|zéro] dixième[s] de seconde";

        #endregion

        #region Principal

        /// <summary>
        /// Has two slots, {0} and {1}, placed one line apart after the "Erreur:" heading.
        /// </summary>
        public static string PrincipalException = 
            "Une erreur a été rencontrée, le programme va s'arrêter.{RC}" +
            "Merci de nous communiquer le message d'erreur ci-dessous.{RC2}" +
            "Erreur:{RC}" +
            "{0}{RC}{1}";

        /// <summary>
        /// {0} receives the error raised while loading fonts.
        /// </summary>
        public static string PrincipalExceptionFontes = 
            "Impossible de charger les polices de caractères.{RC2}" +
            "Erreur :{RC}" +
            "{0}";

        #endregion

        #region Voix

        /// <summary>
        /// {0} is the voice name and {1} is the error that occurred.
        /// </summary>
        public static string VoixErreurInitialisation =
            "La synthèse vocale n'a pas pu être correctement initialisée.{RC2}" +
            "Nom de la voix :{RC}" +
            "{0}{RC2}" +
            "L'erreur suivante s'est produite :{RC}" +
            "{1}";

        /// <summary>
        /// Has no slots; it names a voice example in plain text.
        /// </summary>
        public static string VoixErreurInstallation =
            "L'installation de la voix française n'est pas accessible.{RC2}" +
            "Vérifiez votre connexion à internet et relancez ce logiciel, ou bien recherchez sur internet des voix compatibles, telle que :{RC2}" +
            "ScanSoft Virginie_Dri40_16kHz";

        public static string VoixErreurConfiguration = "Le panneau de configuration de la synthèse vocale n'a pas été trouvé.";

        #endregion
    }
}
