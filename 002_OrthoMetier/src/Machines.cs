/*
 * Collection of Machine rows built on Enregistrables; it adds nothing of its own.
 */
using Welteria.Tools;
using Welteria.Tools.Db.Collection;
using System.Data.Linq.Mapping;

namespace Ortho.Metier
{
    public class Machines : Enregistrables<Machine>
    {

        //--/////--------------------------------------------- CONSTRUCTEURS

        public Machines()
        {
        }
    }
}
