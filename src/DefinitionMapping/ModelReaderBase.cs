namespace DefinitionMapping
{
	/// <summary>
	/// The base LegacyModelReader derives from; it adds no members.
	/// </summary>
	internal abstract class ModelReaderBase
	{
	}
}
