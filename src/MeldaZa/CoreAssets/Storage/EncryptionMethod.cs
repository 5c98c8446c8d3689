/*
 * Lists storage encryption methods; None is the only member.
 */
namespace MeldaZa.CoreAssets.Storage
{
	#region enum EncryptionMethod

	public enum EncryptionMethod
	{
		None
	}

	#endregion enum EncryptionMethod
}
