/*
 * Declares a subtype of ICollectionnables that adds no members of its own.
 */
namespace Welteria.Tools.Db.Collection
{
    public interface IEnregistrables : ICollectionnables
    {
    }
}
