/*
 * Writes an object to a file and reads it back, in binary-formatter or XML form chosen by the
 * Format value. Each method switches on the format and opens the file itself. Only a
 * SerializationException is wrapped in a general Exception that keeps the original as its inner
 * exception; IO and XML errors reach the caller unchanged.
 */
#region

using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;

#endregion

namespace Welteria.Tools
{
    /// <summary>
    /// Classe de méthodes statiques permettant de sauvegarder / restaurer des objets
    /// </summary>
    public class Serialisation
    {
        public enum Format
        {
            Binaire,
            Xml
        }

        /// <summary>
        /// Sérialise un objet dans un fichier.
        /// </summary>
        public static void SerialiserVersFichier<T>( T objet, string nomFichier, Format format )
        {
            try
            {
                switch ( format )
                {
                case Format.Binaire:
                    // FileMode.Create replaces the content of an existing file or creates a new
                    // one.
                    using ( FileStream flux = new FileStream( nomFichier, FileMode.Create, FileAccess.Write, FileShare.Write ) )
                        new BinaryFormatter().Serialize( flux, objet );
                    break;
                case Format.Xml:
                    var xml = new XmlSerializer( typeof ( T ) );
                    TextWriter sauvegarde = new StreamWriter( nomFichier );
                    xml.Serialize( sauvegarde, objet );
                    sauvegarde.Close();
                    break;
                }
            }
            catch ( SerializationException exc )
            {
                // The object is placed in the message through its ToString text.
                throw new Exception( Formateur.Chaine( "Impossible de sérialiser {0} vers le fichier {1}", objet, nomFichier ), exc );
            }
        }

        /// <summary>
        /// Désérialise un objet depuis un fichier.
        /// </summary>
        public static T DeserialiserDepuisFichier<T>( string nomFichier, Format format ) where T : class
        {
            try
            {
                switch ( format )
                {
                case Format.Binaire:
                    using ( FileStream flux = new FileStream( nomFichier, FileMode.Open, FileAccess.Read ) )
                    {
                        IFormatter outil = new BinaryFormatter();
                        object obj = outil.Deserialize( flux );

                        // The binary stream records its own type, so a file holding another type
                        // is rejected here. This ArgumentException is not a
                        // SerializationException, so it passes the catch and reaches the caller
                        // unwrapped.
                        if ( !( obj is T ) )
                            throw new ArgumentException( "Le fichier spécifié ne contient pas un objet du type attendu" );

                        return obj as T;
                    }
                case Format.Xml:
                    var ser = new XmlSerializer( typeof ( T ) );
                    // A document containing a DTD raises an XmlException. CloseInput makes
                    // disposing the reader also close the StreamReader it wraps.
                    var parametres = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, CloseInput = true };
                    using ( XmlReader reader = XmlReader.Create( new StreamReader( nomFichier ), parametres ) )
                        return (T) ser.Deserialize( reader );
                }
            }
            catch ( SerializationException exc )
            {
                throw new Exception( Formateur.Chaine( "Impossible de désérialiser {0} depuis le fichier {1}", typeof ( T ), nomFichier ), exc );
            }

            // Reached only when the format matches neither case, for example (Format)2.
            return null;
        }
    }
}
