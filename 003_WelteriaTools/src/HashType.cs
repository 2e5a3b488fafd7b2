/*
 * Hash algorithm choices, from MD5 through the SHA-1 and SHA-2 family.
 */
namespace Welteria.Tools
{

	#region HashType

	public enum HashType
	{

		MD5,

		SHA1,

		SHA256,

		SHA384,

		SHA512

	}

	#endregion

}
