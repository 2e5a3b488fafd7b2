/*
 * Encryption choices among three Rijndael variants named by bit size.
 */
namespace Welteria.Tools
{

	#region CryptageType

	public enum CryptageType
	{
		Rijndael128,
		Rijndael192,
		Rijndael256
	}

	#endregion

}
