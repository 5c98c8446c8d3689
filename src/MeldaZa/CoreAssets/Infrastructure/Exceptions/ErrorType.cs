/*
 * Classifies the cause of an error, with values stepping by ten from Unexpected at zero.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
	#region enum ErrorType

	public enum ErrorType
	{
		Unexpected = 0,
		InvalidUserData = 10,
		InvalidMethodParameter = 20,
		EnvironmentError = 30,
		ConfigurationError = 40
	}

	#endregion enum ErrorType
}
