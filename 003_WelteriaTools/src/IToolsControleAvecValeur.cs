/*
 * Toolkit control contract that adds a single untyped value.
 */
namespace Welteria.Tools
{
	public interface IToolsControleAvecValeur : IToolsControle
	{
		object Valeur { get; set; }

	}

}
