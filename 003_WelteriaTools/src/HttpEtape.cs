/*
 * Stages of an HTTP exchange: initialisation, sending and receiving.
 */
namespace Welteria.Tools
{

	#region HttpEtape

	public enum HttpEtape
	{
		Initialisation,
		Emission,
		Reception
	}

	#endregion

}
