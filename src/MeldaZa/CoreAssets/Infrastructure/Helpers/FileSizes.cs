/*
 * Gives byte counts for binary size units, each 1024 times the one before, so MegaByte is 1048576
 * and GigaByte is 1073741824.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
	#region class FileSizes

	public static class FileSizes
	{
		#region public constants

		public const double Byte = 1D;
		/// <summary>
		/// Being doubles, the constants stay representable up to YottaByte, which is 2^80;
		/// ZettaByte, at 2^70, already exceeds what a long can hold.
		/// </summary>
		public const double KiloByte = Byte * 1024D;
		public const double MegaByte = KiloByte * 1024D;
		public const double GigaByte = MegaByte * 1024D;
		public const double TeraByte = GigaByte * 1024D;
		public const double PetaByte = TeraByte * 1024D;
		public const double ExaByte = PetaByte * 1024D;
		public const double ZettaByte = ExaByte * 1024D;
		public const double YottaByte = ZettaByte * 1024D;

		#endregion public constants
	}

	#endregion class FileSizes
}
