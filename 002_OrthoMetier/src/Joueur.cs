/*
 * Holds one player: identity fields, the games played and per-phrase statistics, with totals
 * computed on each read by summing over the games. Games come in through AjouterPartie or
 * DepuisXml, and both re-sort the list with TrierParScore, because MeilleurePartie_ and
 * MeilleurScore_ read its first entry. AjouterOccurrence records each answered phrase, counting
 * plays and errors. VersXml and DepuisXml write and read the games and phrase statistics as a
 * player XML document, and Copier pulls another player's identity and lists into this instance.
 */
using System.Xml;

using Welteria.Tools;
using Welteria.Tools.Db;
using Welteria.Tools.Db.Collection;

namespace Ortho.Metier
{
    public class Joueur : Collectionnable
    {
        //--/////--------------------------------------------- CONSTANTES

        const string BALISE_JOUEUR = "player";

        const string BALISE_MOTS = "words";
        const string BALISE_MOT = "word";

        const string BALISE_PARTIES = "games";
        const string BALISE_PARTIE = "game";

        /// <summary>
        /// "games" is used both here and in BALISE_PARTIES, but one names an attribute and the
        /// other an element, so they do not collide; "s" is used for the player's total seconds and
        /// for each game's duration.
        /// </summary>
        const string ATTRIBUT_ID = "id";
        const string ATTRIBUT_DATETIME = "dt";
        const string ATTRIBUT_NBPARTIES = "games";
        const string ATTRIBUT_NBSECONDES = "s";
        const string ATTRIBUT_VALEUR = "v";
        const string ATTRIBUT_NUMERO = "n";
        const string ATTRIBUT_AFFICHAGE = "ds";
        const string ATTRIBUT_NBMOTS_JOUES = "wp";
        const string ATTRIBUT_NBLETTRES_JOUEES = "lp";
        const string ATTRIBUT_NBACCENTS_JOUES = "ap";
        const string ATTRIBUT_NBMOTS_ERREURS = "we";
        const string ATTRIBUT_NBLETTRES_ERREURS = "le";
        const string ATTRIBUT_NBACCENTS_ERREURS = "ae";
        const string ATTRIBUT_NBMOTS_DISPONIBLES = "wc";
        const string ATTRIBUT_NBLETTRES_DISPONIBLES = "lc";
        const string ATTRIBUT_NBACCENTS_DISPONIBLES = "ac";
        const string ATTRIBUT_HASH_MOTS = "wh";

        //--/////--------------------------------------------- PROPRIETES

        override public int Id { get; set; }
        public string Prenom { get; set; }

        public string Email { get; set; }
        public string Password { get; set; }

        public string NumSerieDisque { get; set; }
        public string NumControle { get; set; }

        public System.DateTime DateCreation { get; set; }

        /// <summary>
        /// Totals are recomputed over every game on each read, so games added later are included.
        /// Example: games with 12 and 8 words played and 3 and 1 errors give NbMotsJoues_ 20,
        /// NbMotsErreurs_ 4 and NbMotsCorrects_ 16.
        /// </summary>
        public int NbMotsJoues_ { get { int v = 0; foreach (Partie partie in Parties_) { v += partie.NbMotsJoues; } return v; } }
        public int NbMotsErreurs_ { get { int v = 0; foreach (Partie partie in Parties_) { v += partie.NbMotsErreurs; } return v; } }
        public int NbMotsCorrects_ { get { return NbMotsJoues_ - NbMotsErreurs_; } }

        /// <summary>
        /// Game count and total seconds, the second summing each game's Duree; VersXml writes both
        /// on the player element.
        /// </summary>
        public int NbParties_ { get { return Parties_.Count; } }
        public int NbSecondes_ { get { int v = 0; foreach (Partie partie in Parties_) { v += partie.Duree; } return v; } }

        public Occurrences Occurrences_ { get; private set; }
        /// <summary>
        /// Relies on Parties_ staying in TrierParScore order, which every add path here restores;
        /// with no games a new Partie is returned, so MeilleurScore_ is whatever score such a
        /// Partie reports.
        /// </summary>
        public Partie MeilleurePartie_ { get { if (Parties_.Count >= 1) { return Parties_[0]; } return new Partie(); } }
        public int MeilleurScore_ { get { return MeilleurePartie_.Score_; } }

        public Parties Parties_ { get; private set; }

        //--/////--------------------------------------------- PROPRIETES TEMPORAIRES (pour affichage classement)

        public int Place_ { get; set; }
        public bool Charge_ { get; set; }

        //--/////--------------------------------------------- CONSTRUCTEURS

        public Joueur()
        {
            // Both lists are created here and their setters are private, so Copier and DepuisXml
            // clear and refill these same objects.
            Occurrences_ = new Occurrences();
            Parties_ = new Parties();

            Prenom = string.Empty;

            Id = 0;
            Charge_ = false;
        }

        public Joueur(Fichier fichier) : this()
        {
            // The first name comes from the file name without its extension, passed through
            // Majuscule; the other fields keep the defaults from the chained constructor.
            Prenom = fichier.NomSeulSansExtension.Majuscule();
        }

        public override string ToString()
        {
            return "{0} {1} {2}".FormatI(Place_, Prenom, MeilleurScore_); ;
        }

        //--/////--------------------------------------------- METHODES PUBLIQUES

        public Joueur Copier(Joueur joueur)
        {
            // Copies only Id, Prenom, Place_ and the two lists; Email, Password, NumSerieDisque,
            // NumControle, DateCreation and Charge_ keep this instance's values. Returns this so
            // the call can be chained.
            Id = joueur.Id;
            Prenom = joueur.Prenom;
            Place_ = joueur.Place_;

            // The lists are cleared and then refilled, so this instance keeps its own list objects
            // while holding the other player's entries.
            Occurrences_.Clear();
            Occurrences_.AddRange(joueur.Occurrences_);

            Parties_.Clear();
            Parties_.AddRange(joueur.Parties_);

            return this;
        }

        //--/////--------------------------------------------- XML (LIRE - ECRIRE)

        public string VersXml()
        {
            // The player element gets the id, the game count and the total seconds, each formatted
            // with ToStringI.
            XmlDoc xdoc = new XmlDoc(System.Text.Encoding.UTF8);
            XmlNoeud xjoueur = xdoc.CreerEtAjouterNoeud(BALISE_JOUEUR)
                                   .CreerEtAjouterAttribut(ATTRIBUT_ID, Id.ToStringI(), false)
                                   .CreerEtAjouterAttribut(ATTRIBUT_NBPARTIES, NbParties_.ToStringI(), false)
                                   .CreerEtAjouterAttribut(ATTRIBUT_NBSECONDES, NbSecondes_.ToStringI(), false);

            XmlNoeud xoccs = xjoueur.CreerEtAjouterNoeud(BALISE_MOTS);
            // Words are written in the order TrierParOrdreAlphabetique leaves Occurrences_ in, and
            // that sort runs on Occurrences_ itself; entries with no plays are skipped.
            Occurrences_.TrierParOrdreAlphabetique();
            foreach (Occurrence occurrence in Occurrences_)
            {
                if (occurrence.NbJoues > 0)
                {
                    // The v attribute receives Mot, while DepuisXml reads v back into Phrase, so a
                    // phrase holding parentheses reloads as its Mot alone.
                    xoccs.CreerEtAjouterNoeud(BALISE_MOT)
                    .CreerEtAjouterAttribut(ATTRIBUT_VALEUR, occurrence.Mot, false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NUMERO, occurrence.Numero.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBMOTS_JOUES, occurrence.NbJoues.ToStringI(), false)                    
                    .CreerEtAjouterAttribut(ATTRIBUT_NBMOTS_ERREURS, occurrence.NbErreurs.ToStringI(), false);
                }
            }

            XmlNoeud xparties = xjoueur.CreerEtAjouterNoeud(BALISE_PARTIES);
            foreach (Partie partie in Parties_)
            {
                // One game element per game, in the order TrierParScore left them; the date goes
                // out through VersBase and comes back through VersDateTime, and HashMots is
                // written as is.
                xparties.CreerEtAjouterNoeud(BALISE_PARTIE)
                    .CreerEtAjouterAttribut(ATTRIBUT_DATETIME, partie.DateTime.VersBase(true, true), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_AFFICHAGE, partie.Affichage.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBSECONDES, partie.Duree.ToStringI(), false)

                    .CreerEtAjouterAttribut(ATTRIBUT_NBMOTS_JOUES, partie.NbMotsJoues.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBLETTRES_JOUEES, partie.NbLettresJouees.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBACCENTS_JOUES, partie.NbAccentsJoues.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBMOTS_ERREURS, partie.NbMotsErreurs.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBLETTRES_ERREURS, partie.NbLettresErreurs.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBACCENTS_ERREURS, partie.NbAccentsErreurs.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBMOTS_DISPONIBLES, partie.NbMotsDisponibles.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBLETTRES_DISPONIBLES, partie.NbLettresDisponibles.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_NBACCENTS_DISPONIBLES, partie.NbAccentsDisponibles.ToStringI(), false)
                    .CreerEtAjouterAttribut(ATTRIBUT_HASH_MOTS, partie.HashMots, false);
            }

            return xdoc.VersChaineFormatee();
        }

        public void DepuisXml(string texteXml)
        {
            // Both lists are emptied first, so a loaded document replaces the current games and
            // words instead of merging; if parsing throws partway, the lists stay partly filled.
            Parties_.Clear();
            Occurrences_.Clear();

            XmlDoc xdoc = new XmlDoc(texteXml);
            // Accepts only a document with exactly two top-level nodes whose second is named
            // player after Minuscule; anything else throws a bare Exception with no message.
            if (xdoc.ChildNodes.Count != 2 || xdoc.ChildNodes[1].Name.Minuscule() != BALISE_JOUEUR)
            {
                throw new System.Exception();
            }
            XmlNode xjoueur = xdoc.ChildNodes[1];

            string cle;
            // Only id is read from the player element; the games and s values written there are
            // recomputed from the loaded games by NbParties_ and NbSecondes_.
            foreach (XmlAttribute xa in xjoueur.Attributes)
            {
                cle = xa.Name.Minuscule();

                if (cle == ATTRIBUT_ID)
                {
                    Id = xa.Value.ToInteger();
                    continue;
                }
            }

            // Child elements other than words and games are ignored, as are unknown attributes, so
            // extra data in the document is skipped silently.
            foreach (XmlNode xn in xjoueur.ChildNodes)
            {
                cle = xn.Name.Minuscule();

                if (cle == BALISE_MOTS)
                {
                    foreach (XmlNode x in xn.ChildNodes)
                    {
                        cle = x.Name.Minuscule();

                        if (cle == BALISE_MOT)
                        {
                            // Each word starts from the Occurrence defaults, so a missing
                            // attribute leaves a zero count or an empty phrase.
                            Occurrence occurrence = new Occurrence();
                            
                            foreach (XmlAttribute xa in x.Attributes)
                            {
                                cle = xa.Name.Minuscule();

                                switch (cle)
                                {
                                    case ATTRIBUT_VALEUR:
                                        occurrence.Phrase = xa.Value;
                                        break;
                                    case ATTRIBUT_NUMERO:
                                        occurrence.Numero = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBMOTS_JOUES:
                                        occurrence.NbJoues = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBMOTS_ERREURS:
                                        occurrence.NbErreurs = xa.Value.ToInteger();
                                        break;
                                }
                            }

                            // A word is kept only if its Mot is not empty and it was played at
                            // least once; the NbJoues test matches the filter VersXml applies when
                            // writing.
                            if (occurrence.Mot != string.Empty && occurrence.NbJoues > 0)
                            {
                                Occurrences_.Add(occurrence);
                            }
                        }
                    }
                    continue;
                }

                if (cle == BALISE_PARTIES)
                {
                    foreach (XmlNode x in xn.ChildNodes)
                    {
                        cle = x.Name.Minuscule();

                        if (cle == BALISE_PARTIE)
                        {
                            // A game is added whatever attributes it has, so an empty game element
                            // gives a Partie with only the values new Partie() sets.
                            Partie partie = new Partie();

                            foreach (XmlAttribute xa in x.Attributes)
                            {
                                cle = xa.Name.Minuscule();

                                switch (cle)
                                {
                                    case ATTRIBUT_DATETIME:
                                        partie.DateTime = xa.Value.VersDateTime();
                                        break;
                                    case ATTRIBUT_AFFICHAGE:
                                        partie.Affichage = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBSECONDES:
                                        partie.Duree = xa.Value.ToInteger();
                                        break;

                                    case ATTRIBUT_NBMOTS_JOUES:
                                        partie.NbMotsJoues = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBLETTRES_JOUEES:
                                        partie.NbLettresJouees = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBACCENTS_JOUES:
                                        partie.NbAccentsJoues = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBMOTS_ERREURS:
                                        partie.NbMotsErreurs = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBLETTRES_ERREURS:
                                        partie.NbLettresErreurs = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBACCENTS_ERREURS:
                                        partie.NbAccentsErreurs = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBMOTS_DISPONIBLES:
                                        partie.NbMotsDisponibles = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBLETTRES_DISPONIBLES:
                                        partie.NbLettresDisponibles = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_NBACCENTS_DISPONIBLES:
                                        partie.NbAccentsDisponibles = xa.Value.ToInteger();
                                        break;
                                    case ATTRIBUT_HASH_MOTS:
                                        partie.HashMots = xa.Value;
                                        break;
                                }
                            }

                            Parties_.Ajouter(partie);
                        }
                    }

                    // The list is sorted once, after the whole games element has been read, which
                    // restores the order MeilleurePartie_ depends on.
                    Parties_.TrierParScore();

                    continue;
                }
            }
        }

        //--/////--------------------------------------------- PARTIE

        public void AjouterPartie(Partie partie)
        {
            // Each add re-sorts, so Parties_ stays in TrierParScore order, and both
            // MeilleurePartie_ and the Joueurs ranking take its first entry.
            Parties_.Ajouter(partie);
            Parties_.TrierParScore();
        }

        public void AjouterOccurrence(string phrase, bool erreur)
        {
            // Looks for the entry by exact, case-sensitive Phrase with a linear scan; a phrase not
            // found gets a new entry with zero counts.
            Occurrence occurrence = null;
            foreach (Occurrence s in Occurrences_)
            {
                if (s.Phrase == phrase)
                {
                    occurrence = s;
                    break;
                }
            }
            if (occurrence == null)
            {
                occurrence = new Occurrence() { Phrase = phrase };

                Occurrences_.Add(occurrence);
            }

            // Numero takes the total number of words played across the recorded games at this
            // moment, not this phrase's own count: with games of 12 and 8 words it becomes 20, and
            // it stays at 20 until this phrase is played again.
            occurrence.NbJoues++;
            occurrence.Numero = NbMotsJoues_;

            // Each call adds one play and, when erreur is true, one error.
            if (erreur)
            {
                occurrence.NbErreurs++;
            }
        }
    }
}
