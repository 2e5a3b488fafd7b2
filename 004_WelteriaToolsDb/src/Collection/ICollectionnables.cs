/*
 * Joins IList and ICsv into one interface, adding no members of its own.
 */
using System.Collections;
using Welteria.Tools.Db.Generique;

namespace Welteria.Tools.Db.Collection
{
    public interface ICollectionnables : IList, ICsv
    {
    }
}
