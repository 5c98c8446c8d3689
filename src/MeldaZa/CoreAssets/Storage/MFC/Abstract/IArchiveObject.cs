/*
 * Lets an object read its state from an archive; the interface is marked as not CLS compliant.
 */
using System;

namespace MeldaZa.CoreAssets.Storage.MFC.Abstract
{
	#region interface

	[CLSCompliant(false)]
	public interface IArchiveObject
	{
		void Deserialize(Archive archive);
	}

	#endregion interface
}
