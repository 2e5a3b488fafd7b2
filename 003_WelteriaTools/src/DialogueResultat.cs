/*
 * Dialog answers: yes, no and cancel, in French names.
 */
namespace Welteria.Tools
{

	#region DialogueResultat

	public enum DialogueResultat
	{
		Oui,
		Non,
		Annuler
	}

	#endregion

}
