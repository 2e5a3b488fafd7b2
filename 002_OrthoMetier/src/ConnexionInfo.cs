/*
 * Plain data holder describing a client machine and its use (disk serial number, processors,
 * graphics cards, OS, framework and software versions, player and game counts), with no database
 * mapping, unlike Machine, which stores the same kind of fields as table columns.
 */
using Welteria.Tools.Db.Collection;

namespace Ortho.Metier
{
    public class ConnexionInfo : Collectionnable
    {
        //--/////--------------------------------------------- PROPRIETES

        override public int Id { get; set; }
        public int NumSerieDisque { get; set; }

        public string Processeurs { get; set; }
        public string CartesGraphiques { get; set; }

        public string VersionOS { get; set; }
        public string VersionFramework { get; set; }
        public string VersionLogiciel { get; set; }

        public int NbJoueurs { get; set; }
        public int NbParties { get; set; }

        //--/////--------------------------------------------- CONSTRUCTEURS

        public ConnexionInfo()
        {
        }
    }
}
