/*
 * A titled list of phrases with active and modified flags and creation and modification times,
 * both of which start at DateHeure.Maintenant. NbMots counts phrases, not the words inside them.
 */
using System.Linq;

using Welteria.Tools;
using Welteria.Tools.Db;

namespace Ortho.Metier
{
    public class ListeMots
    {
        //--/////--------------------------------------------- PUBLIC PROPERTIES

        public bool Modif { get; set; }

        public bool Actif { get; set; }

        public System.DateTime DateTimeCreation { get; set; }

        public System.DateTime DateTimeModif { get; set; }

        public string Titre { get; set; }

        public ListeString Phrases { get; set; }

        public int NbMots { get { return Phrases.Count; } }

        //--/////--------------------------------------------- CONSTRUCTEURS

        public ListeMots()
        {
            DateTimeCreation = DateTimeModif = DateHeure.Maintenant;

            Modif = Actif = false;
            Titre = string.Empty;
            Phrases = new ListeString();
        }

        public override string ToString()
        {
            // Shows the title, the phrase count through Plurialiser and whether the list is
            // modified.
            return "{0}{1} [{2}]".FormatI(Titre, ", [%] phrase[s]".Plurialiser(Phrases.Count), Modif ? "Modifiée" : "Non modifiée");
        }

        //--/////--------------------------------------------- METHODES PUBLIQUES

        public ListeMots Copier(ListeMots listeMots)
        {
            // Copies every property and returns this; the phrases are added one by one to this
            // instance's own list, so later changes to either list do not reach the other.
            Modif = listeMots.Modif;

            Actif = listeMots.Actif;

            DateTimeCreation = listeMots.DateTimeCreation;
            DateTimeModif = listeMots.DateTimeModif;

            Titre = listeMots.Titre;

            Phrases.Clear();
            foreach(string p in listeMots.Phrases)
            {
                Phrases.Add(p);
            }

            return this;
        }
    }
}
