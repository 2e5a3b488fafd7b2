/*
 * Callback type that receives an HttpRequeteData value to report HTTP progress.
 */
namespace Welteria.Tools
{

	#region HttpProgressDelegate

	public delegate void HttpProgressDelegate(HttpRequeteData requeteData);

	#endregion

}
