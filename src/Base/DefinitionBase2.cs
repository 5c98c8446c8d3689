namespace Base
{
	internal interface DefinitionBase2
	{
		string Label
		{
			get;
			set;
		}
	}
}
