/*
 * Declares a delegate that maps an integer index to a string label.
 */
namespace Delegates
{
	internal delegate string IndexLabelProvider(int i);
}
