namespace DefinitionMapping
{
	/// <summary>
	/// Written for the gap: the base LegacyModelReader derives from; it adds no members.
	/// </summary>
	internal abstract class ModelReaderBase
	{
	}
}
