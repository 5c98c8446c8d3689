/*
 * Names the result tables, the result kinds and the kinds of item a result refers to, with extra
 * names that alias the same values.
 */
namespace ResultTables
{
	/// <summary>
	/// Each alias below reuses a number from 0 to 13, so a switch cannot list both an alias and its
	/// target, and ToString on such a value may return either name.
	/// </summary>
	public enum TableKind : int
	{
		NodalDisplacementEnvelopes = 0,
		ServiceReactionEnvelopes = 1,
		UltimateReactionEnvelopes = 2,
		SoilBearingAndDisplacementEnvelopes = 3,
		TopMomentEnvelopes = 4,
		BottomMomentEnvelopes = 5,
		TopDesignMoments = 6,
		BottomDesignMoments = 7,
		ForceVectors = 8,
		DisplacementVectors = 9,
		Reactions = 10,
		SumOfReactions = 11,
		SoilDisplacementAndPressure = 12,
		ElementNodalMoments = 13,

		// The names the report tables use for the same tables.
		NodalDisplacementEnvelope = NodalDisplacementEnvelopes,
		ServiceReactionEnvelope = ServiceReactionEnvelopes,
		NodalReactioForceMomentEnvelopeService = ServiceReactionEnvelopes,
		UltimateReactionEnvelope = UltimateReactionEnvelopes,
		NodalReactioForceMomentEnvelopeUltimate = UltimateReactionEnvelopes,
		SoilDisplacementAndPressureEnvelopes = SoilBearingAndDisplacementEnvelopes,
		ElementSoilDispAndPressureEnvelope = SoilBearingAndDisplacementEnvelopes,
		ElementTopMomentEnvelopes = TopMomentEnvelopes,
		TopElemArmSum = TopMomentEnvelopes,
		ElementBottomMomentEnvelopes = BottomMomentEnvelopes,
		BottomElemArmSum = BottomMomentEnvelopes,
		ElementTopDesignMomentsAndReinforcements = TopDesignMoments,
		ElementDesignMomentTop = TopDesignMoments,
		ElementBottomDesignMomentsAndReinforcements = BottomDesignMoments,
		ElementDesignMomentBottom = BottomDesignMoments,
		NodeForces = ForceVectors,
		DisplacementVector = DisplacementVectors,
		NodeReactions = Reactions,
		ElementMoments = ElementNodalMoments,
	}

	/// <summary>
	/// Reaction, Force and LimitState equal Service, Ultimate and Envelope, so comparing by value
	/// cannot tell them apart.
	/// </summary>
	public enum ResultKind : int
	{
		Service = 0,
		Ultimate = 1,
		Envelope = 2,
		Reaction = Service,
		Force = Ultimate,
		LimitState = Envelope,
	}

	/// <summary>
	/// Node and Element each have several aliases, and None (0) is the default value of an unset
	/// field.
	/// </summary>
	public enum AffectedItemKind : int
	{
		None = 0,
		Node = 1,
		Element = 2,
		Nodes = Node,
		NodalPoints = Node,
		NodalRestraints = Node,
		Elements = Element,
		FiniteElements = Element,
	}
}
