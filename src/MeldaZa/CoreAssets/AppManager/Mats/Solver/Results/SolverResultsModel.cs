/*
 * Gathers the results of one solve into a single object: envelope collections, lists of per-case
 * result collections, three message lists, a SolverInfo record and a fixed numeric array. Every
 * collection field is readonly and created with the object, so callers fill and read these
 * collections in place rather than replacing them. Clear empties most of them and shrinks their
 * storage so the model can be reused. The Model types below are the row shapes stored in those
 * collections, plus SolverInfo, whose constructor allocates some arrays and leaves others null for
 * a caller to fill.
 */
using System;
using System.Collections.Generic;

using Model;
using ResultTables;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Results
{
	
	/// <summary>
	/// No constructor logic: every collection exists from construction, while Manager, ResultInfo
	/// and SolvedSuccessfuly keep their defaults (null, null, false) until they are set.
	/// </summary>
	public sealed class SolverResultsModel
	{
		private ResultsManager manager;
		public ResultsManager Manager
		{
			get
			{
				return manager;
			}
			// Only code in the same assembly can attach a manager; to outside callers the property
			// is read-only.
			internal set
			{
				manager = value;
			}
		}

		private bool solvedSuccessfuly;
		public bool SolvedSuccessfuly
		{
			get
			{
				return solvedSuccessfuly;
			}
			set
			{
				solvedSuccessfuly = value;
			}
		}

		private SolverInfo resultInfo;
		public SolverInfo ResultInfo
		{
			get
			{
				return resultInfo;
			}
			set
			{
				resultInfo = value;
			}
		}

		/// <summary>
		/// With a readonly field and no setter, this instance lives as long as the model, so a
		/// reference a caller keeps stays valid across Clear, which empties the collection instead
		/// of swapping it.
		/// </summary>
		private readonly ResultCollection<VerticalDisplacement> nodalDisplacementEnvelopes = new ResultCollection<VerticalDisplacement>();
		public ResultCollection<VerticalDisplacement> NodalDisplacementEnvelopes
		{
			get
			{
				return nodalDisplacementEnvelopes;
			}
		}

		private readonly ResultCollection<ReactionEnvelopesDto> serviceReactionEnvelopes = new ResultCollection<ReactionEnvelopesDto>();
		public ResultCollection<ReactionEnvelopesDto> ServiceReactionEnvelopes
		{
			get
			{
				return serviceReactionEnvelopes;
			}
		}

		private readonly ResultCollection<ReactionEnvelopesDto> ultimateReactionEnvelopes = new ResultCollection<ReactionEnvelopesDto>();
		public ResultCollection<ReactionEnvelopesDto> UltimateReactionEnvelopes
		{
			get
			{
				return ultimateReactionEnvelopes;
			}
		}

		private readonly ResultCollection<SoilPressureSample> soilDisplacementAndPressureEnvelopes = new ResultCollection<SoilPressureSample>();
		public ResultCollection<SoilPressureSample> SoilDisplacementAndPressureEnvelopes
		{
			get
			{
				return soilDisplacementAndPressureEnvelopes;
			}
		}

		private readonly ResultCollection<MomentDemand> elementTopMomentEnvelopes = new ResultCollection<MomentDemand>();
		public ResultCollection<MomentDemand> ElementTopMomentEnvelopes
		{
			get
			{
				return elementTopMomentEnvelopes;
			}
		}

		private readonly ResultCollection<MomentDemand> elementBottomMomentEnvelopes = new ResultCollection<MomentDemand>();
		public ResultCollection<MomentDemand> ElementBottomMomentEnvelopes
		{
			get
			{
				return elementBottomMomentEnvelopes;
			}
		}

		private readonly ResultCollection<ElementMoments> elementTopDesignMomentsAndReinforcements = new ResultCollection<ElementMoments>();
		public ResultCollection<ElementMoments> ElementTopDesignMomentsAndReinforcements
		{
			get
			{
				return elementTopDesignMomentsAndReinforcements;
			}
		}

		private readonly ResultCollection<ElementMoments> elementBottomDesignMomentsAndReinforcements = new ResultCollection<ElementMoments>();
		public ResultCollection<ElementMoments> ElementBottomDesignMomentsAndReinforcements
		{
			get
			{
				return elementBottomDesignMomentsAndReinforcements;
			}
		}

		/// <summary>
		/// Unlike the envelope fields, each entry here is a whole inner ResultCollection. Clear
		/// removes the inner collections from the outer list but does not empty them, so an inner
		/// collection a caller still holds keeps its rows.
		/// </summary>
		private readonly List<ResultCollection<ElementNodalMoments>> elementNodalMoments = new List<ResultCollection<ElementNodalMoments>>();
		public List<ResultCollection<ElementNodalMoments>> ElementNodalMoments
		{
			get
			{
				return elementNodalMoments;
			}
		}

		private readonly List<ResultCollection<NodalForceVector>> serviceForceVectors = new List<ResultCollection<NodalForceVector>>();
		public List<ResultCollection<NodalForceVector>> ServiceForceVectors
		{
			get
			{
				return serviceForceVectors;
			}
		}

		private readonly List<ResultCollection<NodalForceVector>> ultimateForceVectors = new List<ResultCollection<NodalForceVector>>();
		public List<ResultCollection<NodalForceVector>> UltimateForceVectors
		{
			get
			{
				return ultimateForceVectors;
			}
		}

		private readonly List<ResultCollection<NodalDisplacement>> serviceDisplacementVectors = new List<ResultCollection<NodalDisplacement>>();
		public List<ResultCollection<NodalDisplacement>> ServiceDisplacementVectors
		{
			get
			{
				return serviceDisplacementVectors;
			}
		}

		private readonly List<ResultCollection<NodalDisplacement>> ultimateDisplacementVectors = new List<ResultCollection<NodalDisplacement>>();
		public List<ResultCollection<NodalDisplacement>> UltimateDisplacementVectors
		{
			get
			{
				return ultimateDisplacementVectors;
			}
		}

		private readonly List<ResultCollection<ElementDzQz>> serviceSoilDisplacementAndPressure = new List<ResultCollection<ElementDzQz>>();
		public List<ResultCollection<ElementDzQz>> ServiceSoilDisplacementAndPressure
		{
			get
			{
				return serviceSoilDisplacementAndPressure;
			}
		}

		private readonly List<ResultCollection<NodalForces>> serviceReactions = new List<ResultCollection<NodalForces>>();
		public List<ResultCollection<NodalForces>> ServiceReactions
		{
			get
			{
				return serviceReactions;
			}
		}

		/// <summary>
		/// Declared as a List but created as a ResultCollection. This compiles because
		/// ResultCollection derives from List, and through this field callers see only List
		/// behaviour.
		/// </summary>
		private readonly List<ResultCollection<SumOfReactionsDto>> serviceSumOfReactions = new ResultCollection<ResultCollection<SumOfReactionsDto>>();
		public List<ResultCollection<SumOfReactionsDto>> ServiceSumOfReactions
		{
			get
			{
				return serviceSumOfReactions;
			}
		}

		private readonly List<ResultCollection<NodalForces>> ultimateReactions = new List<ResultCollection<NodalForces>>();
		public List<ResultCollection<NodalForces>> UltimateReactions
		{
			get
			{
				return ultimateReactions;
			}
		}

		private readonly List<ResultCollection<SumOfReactionsDto>> ultimateSumOfReactions = new ResultCollection<ResultCollection<SumOfReactionsDto>>();
		public List<ResultCollection<SumOfReactionsDto>> UltimateSumOfReactions
		{
			get
			{
				return ultimateSumOfReactions;
			}
		}

		/// <summary>
		/// Always 62 slots and visible only inside the assembly. The array reference cannot change,
		/// but its elements can be written through the getter, and Clear does not reset them.
		/// </summary>
		private readonly long[] allNumbers = new long[62];
		internal long[] AllNumbers
		{
			get
			{
				return allNumbers;
			}
		}

		/// <summary>
		/// Of the three message lists, Clear empties only SolverMessages; FinalSolverWarnings and
		/// PostSolverMessages keep their entries.
		/// </summary>
		private readonly List<OutputMessage> solverMessages = new List<OutputMessage>();
		public List<OutputMessage> SolverMessages
		{
			get
			{
				return solverMessages;
			}
		}

		private readonly List<OutputMessage> finalSolverWarnings = new List<OutputMessage>();
		public List<OutputMessage> FinalSolverWarnings
		{
			get
			{
				return finalSolverWarnings;
			}
		}

		private readonly List<OutputMessage> postSolverMessages = new List<OutputMessage>();
		public List<OutputMessage> PostSolverMessages
		{
			get
			{
				return postSolverMessages;
			}
		}

		/// <summary>
		/// Empties each envelope collection, each outer list of per-case collections and
		/// SolverMessages. Manager, SolvedSuccessfuly, ResultInfo, AllNumbers, FinalSolverWarnings
		/// and PostSolverMessages are left as they are, so a caller reusing the model for a new
		/// solve must reset those separately.
		/// </summary>
		public void Clear()
		{
			Clear(NodalDisplacementEnvelopes);
			Clear(ServiceReactionEnvelopes);
			Clear(UltimateReactionEnvelopes);
			Clear(SoilDisplacementAndPressureEnvelopes);
			Clear(ElementTopMomentEnvelopes);
			Clear(ElementBottomMomentEnvelopes);
			Clear(ElementNodalMoments);
			Clear(ServiceForceVectors);
			Clear(UltimateForceVectors);
			Clear(ServiceDisplacementVectors);
			Clear(UltimateDisplacementVectors);
			Clear(ElementTopDesignMomentsAndReinforcements);
			Clear(ElementBottomDesignMomentsAndReinforcements);
			Clear(ServiceSoilDisplacementAndPressure);
			Clear(ServiceReactions);
			Clear(ServiceSumOfReactions);
			Clear(UltimateReactions);
			Clear(UltimateSumOfReactions);
			Clear(SolverMessages);
		}

		/// <summary>
		/// Accepts both plain lists and ResultCollection instances, because ResultCollection
		/// derives from List; T is inferred from the argument.
		/// </summary>
		private void Clear<T>(List<T> list)
		{
			list.Clear();
			// This line must come after list.Clear(), because List throws
			// ArgumentOutOfRangeException when Capacity is set below Count. With 500 rows still
			// present, setting it first would fail. After Clear, Count is 0 and the backing array
			// shrinks to one slot, which releases the old storage.
			list.Capacity = 1;
		}
	}
}
namespace Model
{
	/// <summary>
	/// Holds one node's vertical force and two moments; each value reads 0 until set.
	/// </summary>
	public sealed class NodalForceVector
	{
		public int NodeId { get; set; }

		public double ForcePz { get; set; }
		public double MomentMx { get; set; }
		public double MomentMy { get; set; }
	}
	public sealed class ComboNumberHolder
	{
		/// <summary>
		/// Starts as a two-element array, but the setter accepts any array, including null or one
		/// of another length, so readers should not assume two entries.
		/// </summary>
		private short[] comboNumber = new short[2];
		public short[] ComboNumber
		{
			get
			{
				return comboNumber;
			}
			set
			{
				comboNumber = value;
			}
		}
	}
	/// <summary>
	/// Needed because public members expose ushort, which is not CLS-compliant.
	/// </summary>
	[CLSCompliant(false)]
	public sealed class SolverInfo
	{
		private const int ArrayLength = 10;

		/// <summary>
		/// Allocates nelem, kelem, InfluenceCounts and InfluenceRowCounts with 10 zeroed entries
		/// each, and IdArrays with 3 slots whose inner arrays are null. izave, lvpat,
		/// PatternIndices, kstep and IdOffsets stay null until assigned.
		/// </summary>
		public SolverInfo()
		{
			nelem = new ushort[ArrayLength];
			kelem = new ushort[ArrayLength];
			InfluenceCounts = new ushort[ArrayLength];
			InfluenceRowCounts = new ushort[ArrayLength];
			IdArrays = new short[3][];
		}

		private ushort _solved;
		public ushort solved
		{
			get
			{
				return _solved;
			}
			set
			{
				_solved = value;
			}
		}
		private ushort _jointCount;
		public ushort JointCount
		{
			get
			{
				return _jointCount;
			}
			set
			{
				_jointCount = value;
			}
		}
		/// <summary>
		/// Stored as float, so the value keeps only about seven significant digits.
		/// </summary>
		private float _maxDisp;
		public float max_disp
		{
			get
			{
				return _maxDisp;
			}
			set
			{
				_maxDisp = value;
			}
		}
		private ushort _npatn;
		public ushort npatn
		{
			get
			{
				return _npatn;
			}
			set
			{
				_npatn = value;
			}
		}
		private ushort _iself;
		public ushort iself
		{
			get
			{
				return _iself;
			}
			set
			{
				_iself = value;
			}
		}
		private ushort _intss;
		public ushort intss
		{
			get
			{
				return _intss;
			}
			set
			{
				_intss = value;
			}
		}
		private ushort _icode;
		public ushort icode
		{
			get
			{
				return _icode;
			}
			set
			{
				_icode = value;
			}
		}
		/// <summary>
		/// Signed 16-bit, unlike the ushort counters above, so it tops out at 32767 and can hold
		/// negative values.
		/// </summary>
		private short _equationCount;
		public short EquationCount
		{
			get
			{
				return _equationCount;
			}
			set
			{
				_equationCount = value;
			}
		}
		private short _nblok;
		public short nblok
		{
			get
			{
				return _nblok;
			}
			set
			{
				_nblok = value;
			}
		}
		private short _navst;
		public short navst
		{
			get
			{
				return _navst;
			}
			set
			{
				_navst = value;
			}
		}
		private short _releaseCount;
		public short ReleaseCount
		{
			get
			{
				return _releaseCount;
			}
			set
			{
				_releaseCount = value;
			}
		}
		private short _iserk;
		public short iserk
		{
			get
			{
				return _iserk;
			}
			set
			{
				_iserk = value;
			}
		}
		private ushort _idesk;
		public ushort idesk
		{
			get
			{
				return _idesk;
			}
			set
			{
				_idesk = value;
			}
		}
		private ushort[] _nelem;
		public ushort[] nelem
		{
			get
			{
				return _nelem;
			}
			set
			{
				_nelem = value;
			}
		}
		private ushort[] _kelem;
		public ushort[] kelem
		{
			get
			{
				return _kelem;
			}
			set
			{
				_kelem = value;
			}
		}
		private ushort[] _influenceCounts;
		public ushort[] InfluenceCounts
		{
			get
			{
				return _influenceCounts;
			}
			set
			{
				_influenceCounts = value;
			}
		}
		private ushort[] _influenceRowCounts;
		public ushort[] InfluenceRowCounts
		{
			get
			{
				return _influenceRowCounts;
			}
			set
			{
				_influenceRowCounts = value;
			}
		}
		private short[] _izave;
		public short[] izave
		{
			get
			{
				return _izave;
			}
			set
			{
				_izave = value;
			}
		}
		private short[] _lvpat;
		public short[] lvpat
		{
			get
			{
				return _lvpat;
			}
			set
			{
				_lvpat = value;
			}
		}
		private short[] _patternIndices;
		public short[] PatternIndices
		{
			get
			{
				return _patternIndices;
			}
			set
			{
				_patternIndices = value;
			}
		}
		private short[] _kstep;
		public short[] kstep
		{
			get
			{
				return _kstep;
			}
			set
			{
				_kstep = value;
			}
		}
		/// <summary>
		/// The three inner arrays are null after construction and must be assigned before they are
		/// indexed; the setter can also replace the outer array with one of any length.
		/// </summary>
		private short[][] _idArrays;
		public short[][] IdArrays
		{
			get
			{
				return _idArrays;
			}
			set
			{
				_idArrays = value;
			}
		}
		private short[] _idOffsets;
		public short[] IdOffsets
		{
			get
			{
				return _idOffsets;
			}
			set
			{
				_idOffsets = value;
			}
		}

	}
}
