/*
 * Defines the license kinds, including a state of -1 below Trial, and a callback that receives
 * warning and debug messages.
 */
namespace Licensing.Models
{
	public enum LicenseType : int
	{
		StateMinusOne = -1,
		Trial = 0,
		Commuter = 1,
		StandAlone = 2,
		NetworkServer = 3,
		StandAloneExpiration = 4,
		NetworkExpiration = 5,
	}

	public interface IFeedback
	{
		void OnWarning(string message);
		void OnDebug(string message);
	}
}
