namespace Materials.Legacy
{
	// The integer codes of legacy (.ma8) records.

	/// <summary>
	/// The 26 load case slots of a legacy project, A to Z.
	/// </summary>
	internal enum Cases
	{
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	/// <summary>
	/// Level of a legacy load combination record.
	/// </summary>
	internal enum CombinationKind
	{
		Service = 0,
		ServiceLoadCombination = Service,
		Ultimate = 1,
		UltimateLoadCombination = Ultimate
	}

	/// <summary>
	/// Shape of a legacy column record.
	/// </summary>
	internal enum ColumnShape
	{
		Rectangular = 0,
		Circular = 1
	}
}
