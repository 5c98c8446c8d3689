/*
 * Declares a transformation from one string to another.
 */
namespace StringTransforms
{
	internal interface IStringTransformer
	{
		string Transform(string value);
	}
}
