/*
 * Declares a contract for definitions that carry a readable and writable text label.
 */
namespace Base
{
	internal interface ILabeledDefinition
	{
		string Label
		{
			get;
			set;
		}
	}
}
