#region

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;

#endregion

namespace Welteria.Tools
{
    /// <summary>
    /// Script exécutable par le logiciel
    /// </summary>
    public class Script
    {
        private const string NOM_DATA_IN = "DataIn";
        private const string NOM_DATA_OUT = "DataOut";
        private const string NOM_METHODE = "Execute";
        private const string NOM_TAG_ASSEMBLY = "ASSEMBLY";
        private const string NOM_TAG_CLASSE = "CLASS";

        /// <summary>
        /// Code source du script
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Classe exécutable dans le script
        /// </summary>
        public string Classe { get; set; }

        /// <summary>
        /// Liste des assembly nécessaires à l'exécution
        /// </summary>
        public ListeString ListeDlls { get; private set; }

        /// <summary>
        /// Résultat de la compilation
        /// </summary>
        public CompilerResults Resultat { get; private set; }

        /// <summary>
        /// Indique si la compilation résulte en un assembly valide
        /// </summary>
        public bool CompilationOk { get; set; }

        /// <summary>
        /// Indique si l'exécution du programme s'est bien passé
        /// </summary>
        public bool ExecutionOk { get; set; }

        /// <summary>
        /// Indique si tout s'est bien passé
        /// </summary>
        public bool ResultatOk
        {
            get { return CompilationOk && ExecutionOk; }
        }

        /// <summary>
        /// Texte d'entrée
        /// </summary>
        public string DataIn { get; set; }

        /// <summary>
        /// Texte de sortie
        /// </summary>
        public string DataOut { get; set; }

        /// <summary>
        /// Instancie un nouveau script
        /// </summary>
        public Script( string source, string dataIn = "" )
        {
            ListeDlls = new ListeString();

            Source = source.Replace( "//CODE/", string.Empty );
            CompilationOk = false;
            ExecutionOk = false;
            DataOut = string.Empty;
            DataIn = dataIn ?? string.Empty;

            Classe = ObtenirContenuTag( NOM_TAG_CLASSE ).Trim();
            foreach ( var _dll in ObtenirContenuTag( NOM_TAG_ASSEMBLY ).SepareeParVirgule( false ) )
                ListeDlls.Add( _dll.Trim() );
        }

        /// <summary>
        /// Retourne le contenu dans un tag
        /// </summary>
        private string ObtenirContenuTag( string nomTag )
        {
            return Source.Entre( Formateur.Chaine( "//{0}/", nomTag ), "\r\n" );
        }

        /// <summary>
        /// Compile le script
        /// </summary>
        public void Compiler()
        {
            using ( var _compilateur = new CSharpCodeProvider( new Dictionary<string, string> { { "CompilerVersion", "v4.0" } } ) )
            {
                // paramètres de compilation
                var _options = new CompilerParameters { GenerateInMemory = true };

                // ajoute les assembly
                _options.ReferencedAssemblies.AddRange( ListeDlls.ToArray() );

                // compile pour obtenir l'assembly
                Resultat = _compilateur.CompileAssemblyFromSource( _options, Source );

                // on récupère les erreurs 
                var _listeErreurs = new ListeString();

                foreach ( CompilerError _erreur in Resultat.Errors )
                    if ( !_erreur.IsWarning )
                        _listeErreurs.Add( _erreur.ErrorText );

                DataOut = string.Join( "\r\n", _listeErreurs );
                CompilationOk = ( _listeErreurs.Count == 0 );
            }
        }

        /// <summary>
        /// Exécute le script
        /// </summary>
        public void Executer()
        {
            try
            {
                // obtient la classe à executer
                var _classe = Resultat.CompiledAssembly.GetType( Classe );

                // donne la valeur à la propriété DataIn
                try
                {
                    _classe.GetProperty( NOM_DATA_IN ).SetValue( null, DataIn, null );
                }
                catch
                {
                    throw new Exception( "Aucune donnée en entrée" );
                }

                // execution de la méthode Execute
                _classe.GetMethod( NOM_METHODE ).Invoke( null, null );

                // obtient la valeur de DataOut 
                try
                {
                    DataOut = _classe.GetProperty( NOM_DATA_OUT ).GetValue( null, null ) as string;
                }
                catch
                {
                    DataOut = string.Empty;
                }

                ExecutionOk = true;

            }
            catch ( Exception _exc )
            {
                DataOut = Formateur.Chaine( "{0}:{RC}{1}{RC2}StackTrace:{RC}{2}", _exc.GetType().ToString(), _exc.Message, _exc.StackTrace );

                if ( _exc.InnerException != null )
                    DataOut += Formateur.Chaine( "{RC2}InnerException {0}:{RC}{1}{RC2}StackTrace:{RC}{2}", _exc.InnerException.GetType().ToString(), _exc.InnerException.Message, _exc.InnerException.StackTrace );

                ExecutionOk = false;
            }
        }
    }
}
