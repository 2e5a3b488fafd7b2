/*
 * Casing rules for text input, including first-letter capitalisation and numbers only.
 */
namespace Welteria.Tools
{

	#region CharacterCasing

	public enum CharacterCasing
	{
		Normal,
		Upper,
		Lower,
		UpperFirstLetter,
		UpperFirstLetterEachWord,
		Numbers,
		Capital = UpperFirstLetter
	}

	#endregion

}
