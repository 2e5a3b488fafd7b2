/*
 * Wraps an arbitrary object with a display label and an Id so it can sit in a Collectionnables
 * list; ToString returns the label. Each constructor chains to the two-argument one, and the base
 * constructor first assigns a provisional Id.
 */
using System.Data.Linq.Mapping;
using Welteria.Tools.Db.Generique;

namespace Welteria.Tools.Db.Collection
{
    public class ObjetCollectionnable : Collectionnable
    {
        public override int Id
        {
            get;
            set;
        }
        public virtual object Element { get; set; }
        public virtual string Libelle { get; set; }

        public override string ToString()
        {
            return Libelle;
        }

        public ObjetCollectionnable()
            : this(string.Empty, null)
        {
        }

        public ObjetCollectionnable(string libelle)
            : this(libelle, null)
        {
        }

        public ObjetCollectionnable(object element)
            : this(string.Empty, element)
        {
        }

        public ObjetCollectionnable(string libelle, object element)
        {
            Libelle = libelle;
            Element = element;
        }
    }
}
