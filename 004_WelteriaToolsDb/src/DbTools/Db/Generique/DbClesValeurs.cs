namespace DbTools.Db.Generique
{
    /// <summary>
    /// Class pour valoriser une liste de clés avec des valeurs associées
    /// </summary>
    public class DbClesValeurs
    {
        #region Attributs publics
        /// <summary>
        /// Les noms des clés dont on veut affecter une valeur
        /// </summary>
        public string[] Cles { get; set; }

        /// <summary>
        /// La valeur des clés
        /// </summary>
        public object[] Valeurs { get; set; }
        #endregion

        #region Constructeurs
        /// <summary>
        /// Constructeur initialisant les deux listes
        /// </summary>
        /// <param name="cles">Les noms des clés</param>
        /// <param name="valeurs">Les valeurs affectées à chaque clé</param>
        public DbClesValeurs(string[] cles, object[] valeurs)
        {
            Cles = cles;
            Valeurs = valeurs;
        }
        #endregion
    }
}
