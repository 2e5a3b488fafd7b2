/*
 * Lists labelled objects, with shortcuts that wrap a label and optional object in a new
 * ObjetCollectionnable, append it and return it so the caller can read its provisional Id.
 */
namespace Welteria.Tools.Db.Collection
{
    public class ObjetsCollectionnables : Collectionnables<ObjetCollectionnable>
    {
        public override void Ajouter(ObjetCollectionnable objetCollectionnable)
        {
            Add(objetCollectionnable);
        }

        public ObjetCollectionnable Ajouter(string libelle, object element)
        {
            ObjetCollectionnable collectionnable = new ObjetCollectionnable(libelle, element);
            Ajouter(collectionnable);
            return collectionnable;
        }

        public ObjetCollectionnable Ajouter(string libelle)
        {
            return Ajouter(libelle, null);
        }        
    }
}
