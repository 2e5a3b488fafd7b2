using System;
using System.Reflection;
using Welteria.Tools.Db.Collection;

namespace Welteria.Tools.Db.Generique
{
    /// <summary>
    /// Classe pour gérer un champ d'une table
    /// </summary>
    public class DbChamp
    {
        /// <summary>
        /// Table dont le champ fait partie
        /// </summary>
        public string Table { get; private set; }

        /// <summary>
        /// Nom du champ
        /// </summary>
        public string Nom { get; private set; }

        /// <summary>
        /// Le type de champ C# correspondant
        /// </summary>
        public Type Type { get; private set; }

        /// <summary>
        /// NomType brut récupéré de la description de la table
        /// </summary>
        public string NomType { get; private set; }

        /// <summary>
        /// Pour associer un objet PropertyInfo à ce champ
        /// </summary>
        public PropertyInfo PropertyInfo { get; internal set; }

        /// <summary>
        /// Contient les propriétés donnant accès au champ
        /// </summary>
        public DbPropriete Propriete { get; internal set; }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="table">Table dont le champ fait partie</param>
        /// <param name="nom">Nom du champ</param>
        /// <param name="type">Le type de champ C# correspondant</param>
        /// <param name="nomType">NomType brut récupéré de la description de la table</param>
        public DbChamp(string table, string nom, Type type, string nomType)
        {
            if (nomType.Gauche(4) == "BLOB")
                type = typeof(byte[]);

            Table = table;
            Type = type;
            Nom = nom;
            NomType = nomType;
            PropertyInfo = null;
            Propriete = null;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="nom">Nom du champ</param>
        /// <param name="nomType">NomType brut récupéré de la description de la table</param>
        public DbChamp(string nom, Type type, string nomType) : this(string.Empty, nom, type, nomType) {}

        /// <summary>
        /// Constructeur depuis un PropertyInfo
        /// </summary>
        public DbChamp(string table, string nom, PropertyInfo propertyInfo)
        {
            Table = table;
            Nom = nom;
            Type = propertyInfo.PropertyType;
            NomType = Type.Name;
            PropertyInfo = propertyInfo;
        }
        public DbChamp(string nom, PropertyInfo propertyInfo) : this(string.Empty, nom, propertyInfo) { }

        /// <summary>
        /// Renommage du champ
        /// (idem Nom=...)
        /// </summary>
        /// <param name="nouveauNom">Le nouveau nom</param>
        public void Renommer(string nouveauNom)
        {
            Nom = nouveauNom;
        }

        /// <summary>
        /// Transforme le champ en chaîne de caractères (pour faciliter l'affichage de débogage)
        /// </summary>
        /// <returns>Le nom du champ et son NomType</returns>
        override public string ToString()
        {
            return Formateur.Chaine("{0} <{1}>", Nom, NomType);
        }
    }
}
