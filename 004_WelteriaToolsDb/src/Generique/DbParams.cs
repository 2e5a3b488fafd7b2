using System.Collections.Generic;

namespace Welteria.Tools.Db.Generique
{
    /// <summary>
    /// Classe décrivant un paramètre pour une requête de base de données
    /// </summary>
    public class DbParam
    {
        /// <summary>
        /// Valeur brut du paramètre, à traduire pour envoyer à la base de données
        /// </summary>
        public object Valeur { get; set; }

        /// <summary>
        /// Valeur transformée en chaîne pour la trace et le débogage
        /// </summary>
        public string ValeurChaine { get; set; }

        /// <summary>
        /// Spécifique oracle
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Constructeur standard
        /// </summary>
        /// <param name="name">specifique oracle</param>
        /// <param name="valeur">La valeur brute du paramètre</param>
        /// <param name="valeurChaine">La valeur transformée en chaîne pour la trace et le débogage</param>
        internal DbParam(string name, object valeur, string valeurChaine)
        {
            Name = name;
            Valeur = valeur;
            ValeurChaine = valeurChaine;
        }

        /// <summary>
        /// Constructeur standard
        /// </summary>
        /// <param name="valeur">La valeur brute du paramètre</param>
        /// <param name="valeurChaine">La valeur transformée en chaîne pour la trace et le débogage</param>
        internal DbParam(object valeur, string valeurChaine)
        {
            Valeur = valeur;
            ValeurChaine = valeurChaine;
        }

        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (et la chaîne de débogage)</param>
        public DbParam(string valeur) : this((object)valeur, valeur) { }

        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre</param>
        public DbParam(System.DateTime valeur, string valeurChaine) : this((object)valeur, valeurChaine) { }

        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (la chaîne est transtypée)</param>
        public DbParam(short valeur) : this((object)valeur, valeur.ToString()) { }


        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (la chaîne est transtypée)</param>
        public DbParam(int valeur) : this((object)valeur, valeur.ToString()) { }

        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (la chaîne est transtypée)</param>
        public DbParam(long valeur) : this((object)valeur, valeur.ToString()) { }

        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (la chaîne est transtypée)</param>
        public DbParam(ushort valeur) : this((object)valeur, valeur.ToString()) { }

        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (la chaîne est transtypée)</param>
        public DbParam(uint valeur) : this((object)valeur, valeur.ToString()) { }

        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (la chaîne est transtypée)</param>
        public DbParam(ulong valeur) : this((object)valeur, valeur.ToString()) { }

        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (la chaîne est transtypée)</param>
        public DbParam(byte valeur) : this((object)valeur, valeur.ToString()) { }

        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (la chaîne est transtypée)</param>
        public DbParam(byte[] valeur) : this((object)valeur, valeur.ToBinaryString()) { }


        /// <summary>
        /// Constructeur simplifié
        /// </summary>
        /// <param name="valeur">La valeur du paramètre (la chaîne est transtypée)</param>
        public DbParam(decimal valeur) : this((object)valeur, valeur.ToString()) { }
    }

    /// <summary>
    /// Classe pour passer en paramètre dans une requête de base de données
    /// </summary>
    public class DbParams : List<DbParam>
    {
    }
}
