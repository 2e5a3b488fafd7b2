using System;

namespace Welteria.Tools.Db.Generique
{
    /// <summary>
    /// Classe d'exception de base des outils DB
    /// </summary>
    public class DbToolsException : Exception
    {
        /// <summary>
        /// Constructeur basé sur un simple message d'erreur
        /// </summary>
        /// <param name="message">Message d'erreur</param>
        public DbToolsException(string message) : base(message) { }

        /// <summary>
        /// Constructeur basé sur une exception autre et un message supplémentaire
        /// </summary>
        /// <param name="message">Message d'erreur</param>
        /// <param name="e">exception originale</param>
        public DbToolsException(string message, Exception e) : base(message + Environment.NewLine + e.Message, e) { }
    }

    /// <summary>
    /// Exception plus précise signifiant que la base de données est absente ou inaccessible
    /// </summary>
    public class DbToolsBaseInexistanteException : DbToolsException
    {
        /// <summary>
        /// Constructeur basé sur un message d'erreur et l'exception d'origine
        /// </summary>
        /// <param name="message">Message d'erreur</param>
        /// <param name="e">exception originale</param>
        public DbToolsBaseInexistanteException(string message, Exception e) : base(message, e) { }
    }
}
