namespace Licensing.Models
{
	/// <summary>
	/// Numbers are explicit, including -1, so reordering members does not change their values.
	/// </summary>
	public enum LicenseType : int
	{
		StateMinusOne = -1,
		State0 = 0,
		State1 = 1,
		State2 = 2,
		State3 = 3,
		State4 = 4,
		State5 = 5,
	}

	public interface IFeedback
	{
		void OnWarning(string message);
		void OnDebug(string message);
	}
}
