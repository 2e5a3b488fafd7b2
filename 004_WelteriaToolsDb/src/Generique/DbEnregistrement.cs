namespace Welteria.Tools.Db.Generique
{
    /// <summary>
    /// Classe pour gérer un enregistrement standard dans une base de données
    /// </summary>
    public class DbEnregistrement
    {
        /// <summary>
        /// Les valeurs proprement dites de l'enregistrement
        /// </summary>
        public object[] valeurs;

        /// <summary>
        /// Constructeur initialisant juste le nombre d'emplacement disponibles à partir du nombre de champ que contient la table
        /// </summary>
        /// <param name="taille">Le nombre de champs que contient la table</param>
        public DbEnregistrement(int taille)
        {
            valeurs = new object[taille];
        }
    }
}
