/*
 * Delegate for a method that takes a designer host and one parameter and returns an object.
 */
namespace Welteria.Tools
{
	using System.ComponentModel.Design;

	public delegate object TransactionAwareParamedMethod(IDesignerHost hote, object parametre);

}
