/*
 * Reads the text and binary output files of a mat solver and turns them into result tables,
 * messages and contour data held in SolverResultsModel. Solve checks the solver version, stores
 * unit conversion factors in fields, loads the solver's text messages, scans them for failure
 * keywords, loads SolverInfo, optionally writes contour data, and then checks soil pressures and
 * post-design statuses. ProcessTable later fills one table at a time: it validates the table with
 * PrepareResultTable, then hands it to a reader that seeks into files opened through a per-kind
 * stream cache, and it empties that cache afterwards. The readers share mutable buffers, cached
 * streams and the reaction flags set by ReadReactions, so every call on one instance works on the
 * same state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ContourDrawing;
using Io;
using Model;
using ResultTables;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Logger;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver
{
    /// <summary>
    /// Class for invoking mat solver and manipulating its interoperability files.
    /// </summary>
    public sealed class SolverInterop
    {
        #region 🔒 Fields 🔒

        /// <summary>
        /// All file access in this class goes through this provider, including what is handed on to
        /// SolverDataReader and ResultContourFileInterop.
        /// </summary>
        private readonly ISolverFileProvider solverFiles;

        /// <summary>
        /// These conversion factors turn values in the solver's units into the units stored on the
        /// input model, and they stay zero until PerformPreSolverActions runs.
        /// geometryDimensionUnit scales the centre coordinates in GetSumOfReactions, and the two
        /// reaction factors scale the values in ReadVectors and ReadNodeResult.
        /// </summary>
        float geometryDimensionUnit;

        float reactionForceUnit;

        float reactionMomentUnit;

        float internalForceForceUnit;

        float internalForceMomentUnit;

        /// <summary>
        /// Files of at most 100 × 1 MiB = 104,857,600 bytes are copied into memory by
        /// OpenBinarySolverFile; larger ones stay as the provider's stream. The initializer can use
        /// cacheCode even though cacheCode is declared below, because it is a constant.
        /// </summary>
        private long streamCachingLimit = cacheCode * 100;//cache streams with size less then this

        /// <summary>
        /// One mebibyte, 1,048,576 bytes. It also serves as the CopyTo buffer size when a file is
        /// copied into memory.
        /// </summary>
        private const int cacheCode = 1024 * 1024;

        /// <summary>
        /// Scratch buffer for the three leading floats of the sum-of-reactions header. Each
        /// GetSumOfReactions call overwrites it.
        /// </summary>
        private readonly float[] tempFloatArray = new float[3];

        /// <summary>
        /// One cached stream per SolverFileKind, indexed by the kind's integer value, so a kind
        /// whose value is 42 or more falls outside the array. OpenBinarySolverFile fills the slots,
        /// and ReleaseStreams disposes and clears them.
        /// </summary>
        private readonly Stream[] streamsByFileCode = new Stream[42];

        /// <summary>
        /// Shared buffer for the node/direction pair tables. GetSliceArrayBuffer replaces it with a
        /// larger array when needed and never shrinks it, so it can be longer than the pairs read
        /// into it.
        /// </summary>
        private ushort[] sliceTemp1Array = new ushort[1000];

        /// <summary>
        /// One flag per reaction kind, indexed by the kind's integer value. ReadReactions replaces
        /// the array and sets a flag when any node in its range has that reaction. GetReacIsDefined
        /// reads the flags when ReadSumOfReactions builds the sums right after.
        /// </summary>
        private bool[] reactionTypesFlags = new bool[9];

        #endregion

        #region  🔔 Constructors 🔔


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="solverFiles">Provider of the solver files.</param>
        public SolverInterop(ISolverFileProvider solverFiles)
        {
            // A null provider fails here with ArgumentNullException, so SolverFiles is never null
            // afterwards.
            this.solverFiles = solverFiles ?? throw new ArgumentNullException(nameof(solverFiles));
        }

        #endregion

        #region 📦 Properties 📦

        /// <summary>
        /// Provides methods to access solver files.
        /// </summary>
        public ISolverFileProvider SolverFiles => solverFiles;

        #endregion

        #region  🔧 Methods 💩

        /// <summary>
        /// Perform the draw contours and read values.
        /// </summary>
        /// <param name="analyticalModel">The <see cref="AnalyticalModel"/>.</param>
        /// <param name="analysisModel">The <see cref="MainStorageModel"/>.</param>
        /// <param name="designModel">The <see cref="MainStorageModel"/>.</param>
        /// <param name="solverResults">The <see cref="SolverResultsModel"/>.</param>
        /// <param name="contoursParam">The parameter for draw contours and read values operation.</param>
        /// <returns>The <see cref="ContoursDrawingData"/> with contours line with values.</returns>
        public ContoursDrawingData DrawContours(
            AnalyticalModel analyticalModel,
            MainStorageModel analysisModel,
            MainStorageModel designModel,
            SolverResultsModel solverResults,
            ContoursDrawingParameters contoursParam)
        {
            // A fresh context is built for each call, and Solve builds its own, so the two paths
            // never share one context.
            var solverLocalContext = new SolverInteropContext(analysisModel, analyticalModel, solverResults, designModel);

            // TTMC and WinMat each get their own builder; any other algorithm value falls through
            // to ContourDrawer. Each drawer receives this instance so it can read values through
            // its methods; GetSpringForce, for one, computes the unit factors itself while they
            // are still zero.
            if (contoursParam.Algorithm == ContourAlgorithm.TTMC)
            {
                var drawer = new ContoursDrawingBuilder();

                return drawer.Draw(this, solverLocalContext, contoursParam);
            }

            if (contoursParam.Algorithm == ContourAlgorithm.WinMat)
            {
                var drawer = new WinMatContoursDrawingBuilder();

                return drawer.Draw(this, solverLocalContext, contoursParam);
            }

            var contourDrawer = new ContourDrawer();

            return contourDrawer.Draw(this, solverLocalContext, contoursParam);
        }

        /// <summary>
        /// Loads the results of the Mat solver for the specified models.
        /// </summary>
        /// <param name="analyticalModel">The <see cref="AnalyticalModel"/>.</param>
        /// <param name="analysisModel">Result storage model.</param>
        /// <param name="designModel">Model storage model.</param>
        /// <param name="solverResults">Solver result model</param>
        /// <param name="generateContours">Specify generate contours.</param>
        /// <returns>True if solver was successful, otherwise False.</returns>
        public bool Solve(AnalyticalModel analyticalModel, MainStorageModel analysisModel,
            MainStorageModel designModel, SolverResultsModel solverResults, bool generateContours)
        {
            // The flag is cleared first so that every early return below leaves the results marked
            // as not solved.
            solverResults.SolvedSuccessfuly = false;

            // An out-of-date version in the solver folder stops here, before any message or table
            // is touched.
            if (!SolverVersionFile.IsVersionCurrent(SolverFiles.SolverFolder))
            {
                return false;
            }

            var solverLocalContext = new SolverInteropContext(analysisModel, analyticalModel, solverResults, designModel);

            // Fills the unit factor fields. This must happen before any reader that multiplies by
            // them, such as GetSumOfReactions and ReadNodeResult.
            this.PerformPreSolverActions(solverLocalContext);

            // The manager gets the same context as the checks below, and its tables are
            // initialised before anything is loaded into them.
            solverResults.Manager = new ResultsManager(this, solverLocalContext);
            solverResults.Manager.InitializeTables();

            var resultInfo = new SolverInfo();
            // The chain runs left to right and stops at the first failure. CheckSolutionAndLoad
            // fills SolverMessages from the text output. CheckSolutionCriteria scans those same
            // messages and returns true when any failure keyword is found, hence the negation. The
            // info table is read only when both pass; otherwise resultInfo keeps the empty
            // SolverInfo created above.
            var result = this.CheckSolutionAndLoad(solverLocalContext) && !this.CheckSolutionCriteria(solverLocalContext) &&
                         this.TryLoadResultInfoTable(out resultInfo);

            solverResults.ResultInfo = resultInfo;
            // On failure ResultInfo becomes an empty SolverInfo. This also covers the case where
            // TryLoadResultInfoTable ran and produced null.
            if (!result)
            {
                solverResults.ResultInfo = new SolverInfo();
                return false;
            }

            // Runs after ResultInfo is assigned, because the contour file is written from
            // solverResults.ResultInfo.
            GenerateContours(analysisModel, solverResults, generateContours);

            // Fills the count slots of AllNumbers; PrepareResultTable reads slot 2 later for the
            // soil tables.
            ResolveActiveConstraints(solverLocalContext);

            // Both checks always run, so both messages can be added in the same solve.
            var hasPressuresExceededIssue = this.CheckAllowablePressures(solverLocalContext);

            // This also returns true when the post-design file is missing or has no records, so
            // the steel message is added in those cases too.
            var hasFailedElements = this.CheckFailedElementsInPostDesign(solverLocalContext);

            if (hasPressuresExceededIssue)
            {
                solverResults.PostSolverMessages.Add(new OutputMessage("Allowable soil pressure exceeded.\nCheck service level pressures."));
            }

            if (hasFailedElements)
            {
                solverResults.PostSolverMessages.Add(new OutputMessage("Steel design of some elements failed.\nCheck steel design results."));
            }

            // Warnings added above do not stop the solve from counting as successful.
            solverResults.SolvedSuccessfuly = true;

            return solverResults.SolvedSuccessfuly;
        }

        /// <summary>
        /// Read result from binary solver files.
        /// </summary>
        /// <param name="localContext">The <see cref="SolverInteropContext"/>.</param>
        /// <param name="tableInfo">The informations about table.</param>
        /// <returns>True if result was successfuly loaded, otherwise False.</returns>
        internal bool ProcessTable(SolverInteropContext localContext, TableRanges tableInfo)
        {
            bool result = true;

            try
            {
                // Only a Service table reads as Service; every other result kind is treated as
                // Ultimate.
                var resultType = tableInfo.Table.ResultType == ResultKind.Service ? CombinationType.Service : CombinationType.Ultimate;

                // The element index is rebuilt before reading so that GetElementById, used by
                // IsPressureExceeded, finds the current elements.
                localContext.Analytical.RebuildElementIndex();

                short iindex = (short)tableInfo.Table.CombinationIndex;

                // iindex becomes a position in one list that holds all service combinations first
                // and the ultimate ones after them. With 3 service combinations, ultimate
                // combination 1 becomes 4. GetLoadCombIndexRelativeToAllLoadComb subtracts the 3
                // again wherever a per-kind list is indexed.
                if (tableInfo.Table.ResultType == ResultKind.Ultimate)
                {
                    iindex = (short)(iindex + SolverStreamExtensions.CountLoadCombinations(localContext.Input, CombinationType.Service));
                }

                // The validation state is built before any reading. Readers pass it to Apply,
                // which copies its messages and validity onto the table they fill.
                var tres = this.PrepareResultTable(localContext, tableInfo.Table.TableType, iindex, resultType);

                // With no affected item both bounds stay 0, so every reader gets the range 0 to 0.
                ushort fromNodeItem = 0;

                ushort toNodeItem = 0;

                if (tableInfo.Table.AffectedItem != default)
                {
                    // The bounds are cast to ushort, which wraps any value outside 0 to 65535.
                    var activeRange = tableInfo.ActiveRange;

                    fromNodeItem = (ushort)activeRange.From;

                    toNodeItem = (ushort)activeRange.To;
                }

                // Each table kind maps to one reader. The trailing 0 or 1 passed to
                // ReadReactionEnvelopes selects the service or the ultimate envelope file.
                switch (tableInfo.Table.TableType)
                {
                    case TableKind.NodalDisplacementEnvelopes:
                        result = this.ReadDisplacementEnvelope(localContext, fromNodeItem, toNodeItem, tres);
                        break;
                    case TableKind.ServiceReactionEnvelopes:
                        result = this.ReadReactionEnvelopes(localContext, fromNodeItem, toNodeItem, tres, 0);
                        break;
                    case TableKind.UltimateReactionEnvelopes:
                        result = this.ReadReactionEnvelopes(localContext, fromNodeItem, toNodeItem, tres, 1);
                        break;
                    case TableKind.SoilBearingAndDisplacementEnvelopes:
                        result = this.ReadSoilBearingAndDisplacementEnvelope(localContext, fromNodeItem, toNodeItem);
                        break;
                    case TableKind.TopMomentEnvelopes:
                        result = this.ReadMomentEnvelope(localContext, tres, fromNodeItem, toNodeItem, false);
                        break;
                    case TableKind.BottomMomentEnvelopes:
                        result = this.ReadMomentEnvelope(localContext, tres, fromNodeItem, toNodeItem, true);
                        break;
                    case TableKind.TopDesignMoments:
                        result = this.ReadDesignMoments(localContext, tres, fromNodeItem, toNodeItem, false);
                        break;
                    case TableKind.BottomDesignMoments:
                        result = this.ReadDesignMoments(localContext, tres, fromNodeItem, toNodeItem, true);
                        break;
                    case TableKind.ForceVectors:
                        result = this.ReadElementForcesAndMoments(localContext, tres, iindex, fromNodeItem, toNodeItem, resultType, true);
                        break;
                    case TableKind.DisplacementVectors:
                        result = this.ReadElementForcesAndMoments(localContext, tres, iindex, fromNodeItem, toNodeItem, resultType, false);
                        break;
                    // Both kinds read the per-node reactions first and the sums second. The order
                    // matters because ReadReactions sets reactionTypesFlags, which
                    // GetReacIsDefined uses to mark which sums are present. The table succeeds
                    // only when both reads succeed.
                    case TableKind.Reactions:
                    case TableKind.SumOfReactions:
                        result = this.ReadReactions(localContext, tres, iindex, fromNodeItem, toNodeItem, resultType);
                        var sumOfReactionsResult = this.ReadSumOfReactions(localContext, iindex, resultType);
                        result &= sumOfReactionsResult;

                        break;
                    case TableKind.SoilDisplacementAndPressure:
                        // Only service tables are read here; an ultimate table of this kind
                        // returns true without adding rows.
                        if (tableInfo.Table.ResultType == ResultKind.Service)
                        {
                            result = this.ReadSoilBearingEnvelope(localContext, iindex, fromNodeItem, toNodeItem);
                        }

                        break;
                    case TableKind.ElementNodalMoments:
                        // Only ultimate tables are read here; a service table of this kind returns
                        // true without adding rows.
                        if (tableInfo.Table.ResultType == ResultKind.Ultimate)
                        {
                            result = this.ReadElementNodalMoments(localContext, tres, iindex, fromNodeItem, toNodeItem);
                        }

                        break;
                    // An unknown table kind throws, and the finally block still releases the
                    // streams.
                    default:
                        throw new ArgumentOutOfRangeException("ResultType");
                }
            }
            finally
            {
                // Every cached stream is disposed after each table, so the next table reopens its
                // files and sees their current contents.
                this.ReleaseStreams();
            }

            return result;
        }

        /// <summary>
        /// Builds a new ResultContourFileInterop on the same provider on each call and writes the
        /// contour data for the given info and combination counts.
        /// </summary>
        internal void WriteResultContours(SolverInfo info, ComboNumberHolder data)
        {
            var contoursInterop = new ResultContourFileInterop(this.SolverFiles);
            contoursInterop.Create(info, data);
        }

        internal bool IsPressureExceeded(SolverInteropContext localContext, int elementId, float value, float? conversionFactor)
        {
            // Follows element, slab label, slab, soil label and soil through the context's caches;
            // a missing link at any step means no exceedance. The value is scaled by
            // conversionFactor, or by the context's PressureConversionFactor when that is null.
            // Its absolute value must then be strictly greater than the allowable pressure: with
            // factor 1, -2.5 against 2.0 is exceeded, but 2.0 against 2.0 is not. Callers pass 1.0
            // when the value is already in input units.
            var element = localContext.Analytical.GetElementById(elementId);

            conversionFactor = conversionFactor ?? localContext.PressureConversionFactor;

            if (element != null && !string.IsNullOrWhiteSpace(element.ModelShape?.SlabLabel))
            {
                var slab = localContext.SlabsCache.GetValueOrDefault(element.ModelShape.SlabLabel);

                if (slab != null && !string.IsNullOrEmpty(slab.Soil))
                {
                    var soil = localContext.SoilsCache.GetValueOrDefault(slab.Soil);

                    if (soil == null)
                    {
                        return false;
                    }

                    value *= conversionFactor.Value;

                    double allowablePressure = soil.AllowablePressure;

                    return Math.Abs(value) > allowablePressure;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads one post-design record and reports whether the status chosen by column shows a
        /// failure. Columns 7 and 9 read the record's second half and other columns its first.
        /// Columns 6 and 7 check status 1, columns 8 and 9 check status 2, and a status of 7 or 8
        /// counts as failure. A missing file, an index at or past the record count, or any other
        /// column returns true. The file is opened directly, not through the cache, and is disposed
        /// here.
        /// </summary>
        internal bool HasSpringFailure(SolverInteropContext localContext, ushort index, int column)
        {
            var stream = SolverFiles.OpenRead(SolverFileKind.PostDesign);

            if (stream == null)
            {
                return true;
            }

            using (stream)
            {
                // The leading count is read as unsigned and cast to short, so a count above 32767
                // turns negative and fails the index test.
                short numberOfRecords = (short)SolverStreamExtensions.ReadUShort(stream);

                if (numberOfRecords != 0 && index < numberOfRecords)
                {
                    float[] values = new float[9];
                    ushort[] nodeList = new ushort[4];

                    short designType = column == 7 || column == 9 ? (short)1 : (short)0;

                    short[] statuses = new short[3];

                    if (!this.ReadDesignRecord(localContext, stream, (ushort)numberOfRecords, index, values, nodeList, 0, designType, statuses))
                    {
                        return false;
                    }

                    int statusIndex;

                    if (column == 6 || column == 7)
                    {
                        statusIndex = 1;
                    }
                    else if (column == 8 || column == 9)
                    {
                        statusIndex = 2;
                    }
                    else
                    {
                        return true;
                    }

                    return statuses[statusIndex] == 7 || statuses[statusIndex] == 8;
                }

                return true;
            }
        }

        /// <summary>
        /// Each factor converts a value in the solver's unit into the unit code stored on the input
        /// model; for example, a solver force becomes the chosen reaction force unit.
        /// </summary>
        private void PerformPreSolverActions(SolverInteropContext localContext)
        {
            this.geometryDimensionUnit = (float)LengthConverter.GetLengthConversionFactor(localContext.SolverUnits.MAT_LENGTH_UNIT, (LengthUnit)localContext.InputUnits.GeometryDimension.UnitCode);
            this.reactionForceUnit = (float)ForceConverter.GetForceConversionFactor(localContext.SolverUnits.MAT_FORCE_UNIT, (ForceUnit)localContext.InputUnits.ReactionForce.UnitCode);
            this.reactionMomentUnit = (float)MomentConverter.GetMomentConversionFactor(localContext.SolverUnits.MAT_MOMENT_UNIT, (MomentUnit)localContext.InputUnits.ReactionMoment.UnitCode);
            this.internalForceForceUnit = (float)ForceConverter.GetForceConversionFactor(localContext.SolverUnits.MAT_FORCE_UNIT, (ForceUnit)localContext.InputUnits.InternalForceForce.UnitCode);
            this.internalForceMomentUnit = (float)MomentConverter.GetMomentConversionFactor(localContext.SolverUnits.MAT_MOMENT_UNIT, (MomentUnit)localContext.InputUnits.InternalForceMoment.UnitCode);
        }

        private void GenerateContours(MainStorageModel analysisModel, SolverResultsModel solverResults, bool generateContours)
        {
            // Contour data is written when asked for, or when no LoadComboData file exists yet.
            // The combination counts come from the analysis model and are stored by the integer
            // value of each CombinationType.
            if (generateContours || !SolverFiles.FileExists(SolverFileKind.LoadComboData))
            {
                var contoursLoadComboData = new ComboNumberHolder();
                contoursLoadComboData.ComboNumber[(int)CombinationType.Service] = SolverStreamExtensions.CountLoadCombinations(analysisModel, CombinationType.Service);
                contoursLoadComboData.ComboNumber[(int)CombinationType.Ultimate] = SolverStreamExtensions.CountLoadCombinations(analysisModel, CombinationType.Ultimate);

                this.WriteResultContours(solverResults.ResultInfo, contoursLoadComboData);
            }
        }

        /// <summary>
        /// Returns false when the reader yields null; Solve then replaces the null with an empty
        /// SolverInfo.
        /// </summary>
        private bool TryLoadResultInfoTable(out SolverInfo info)
        {
            var reader = new SolverDataReader(SolverFiles);
            info = reader.ReadModel();
            return info != null;
        }

        /// <summary>
        /// Each line of the solver's text output becomes one message, blank lines included, and a
        /// missing or empty file gives false. Messages are appended to the existing list without
        /// clearing it first.
        /// </summary>
        private bool CheckSolutionAndLoad(SolverInteropContext localContext)
        {
            using (var stream = SolverFiles.OpenRead(SolverFileKind.SolverOutput))
            {
                if (stream == null)
                {
                    return false;
                }

                if (stream.Length > 0)
                {
                    using (var sr = new StreamReader(stream))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            localContext.Results.SolverMessages.Add(new OutputMessage(line));
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        private bool CheckSolutionCriteria(SolverInteropContext localContext)
        {
            // keys and warnings are paired by index, so both arrays must keep the same order and
            // length.
            string[] keys = new string[7];
            string[] warnings = new string[7];

            keys[0] = "Number of iterations exceeded";
            keys[1] = "Exceeded maximum allowed service displacement";
            keys[2] = "Ratio of soil contact area less than minimum";
            keys[3] = "Solution has not converged";
            keys[4] = "Unstable structure detected";
            keys[5] = "Ratio of active springs and piles less than minimum";
            keys[6] = "Insufficient system resources";

            warnings[0] = "Solution criteria not met.\nNumber of iterations exceeded.\nCheck solver messages.";
            warnings[1] = "Solution criteria not met.\nMaximum allowed service displacement exceeded.\nCheck solver messages.";
            warnings[2] = "Solution criteria not met.\nApproximate ratio of soil contact area less than minimum.\nCheck solver messages.";
            warnings[3] = "Nonlinear solution has not converged.\nCheck solver messages.";
            warnings[4] = "Unstable structure detected.\nCheck solver messages.";
            warnings[5] = "Solution criteria not met.\nRatio of active springs and piles less than minimum.\nCheck solver messages.";
            warnings[6] = "Insufficient system resources to solve this model.\nReduce model size.\nCheck solver messages.";

            bool criteriaNotMet = false;

            // Each key is searched case-insensitively as a substring of every solver message. The
            // first matching message adds the warning with the same index, and the search moves on
            // to the next key. Each key therefore adds at most one warning, but several keys can
            // each add theirs. The method returns true when any key matched.
            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i];

                foreach (var message in localContext.Results.SolverMessages)
                {
                    string text = message.Message;

                    if (!string.IsNullOrWhiteSpace(text) && text.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        criteriaNotMet = true;
                        localContext.Results.FinalSolverWarnings.Add(new OutputMessage(warnings[i]));
                        break;
                    }
                }
            }

            return criteriaNotMet;
        }

        private int ResolveActiveConstraints(SolverInteropContext localContext)
        {
            long[] numbers = localContext.Results.AllNumbers;
            var analytical = localContext.Analytical;
            // The ordered elements are taken once as a list, so every element count below comes
            // from the same snapshot.
            var elements = localContext.Analytical.GetOrderedElements().ToList();

            // AllNumbers must hold at least 62 entries. Slots 0 to 3 and 61 all get the element
            // count, and slots 5 to 7 all get the number of nodes that have slaved nodes. Slots
            // 35, 9, 4 and 8 count nodes with concentrated loads, elements with surface loads,
            // nodes with a spring label and nodes with restraints.
            numbers[35] = localContext.Input.Nodes.Count(node => node.ConcentratedLoads.Any());
            numbers[9] = elements.Count(element => element.ModelShape != null && element.ModelShape.SurfaceLoads.Any());
            numbers[61] = elements.Count;
            numbers[0] = elements.Count;
            numbers[1] = elements.Count;
            numbers[2] = elements.Count;
            numbers[3] = elements.Count;
            numbers[4] = localContext.Input.Nodes.Count(node => node.NodalSpringLabel != null);
            numbers[5] = localContext.Input.Nodes.Count(node => node.SlavedNodes.Any());
            numbers[6] = localContext.Input.Nodes.Count(node => node.SlavedNodes.Any());
            numbers[7] = localContext.Input.Nodes.Count(node => node.SlavedNodes.Any());
            numbers[8] = localContext.Input.Nodes.Count(node => node.Restraints.Any());

            for (int y = 0; y < analytical.Lines.CountY; y++)
            {
                for (int x = 0; x < analytical.Lines.CountX; x++)
                {
                    if (this.CountAdjacentSlabs(localContext, x, y) > 0)
                    {
                        analytical.GetElementAt(x, y);
                    }
                }
            }

            return elements.Count;
        }

        /// <summary>
        /// Counts how many of the up to four grid cells touching line intersection (x, y) hold an
        /// element with a slab label. Cells run from 0 to CountX - 2 and from 0 to CountY - 2, one
        /// fewer than the lines. The corner (0, 0) therefore checks only cell (0, 0), while an
        /// interior point checks the cells x-1..x by y-1..y.
        /// </summary>
        private int CountAdjacentSlabs(SolverInteropContext localContext, int x, int y)
        {
            int count = 0;
            int countX = localContext.Analytical.Lines.CountX;
            int countY = localContext.Analytical.Lines.CountY;

            for (int j = 0; j < 2; j++)
            {
                int row = y - j;

                if (row > -1 && row < countY - 1)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        int column = x - i;

                        if (column > -1 && column < countX - 1)
                        {
                            if (localContext.Analytical.GetElementAt(column, row)?.ModelShape?.SlabLabel != null)
                            {
                                count++;
                            }
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Holds the messages and validity that Apply copies onto a result table; a new instance
        /// starts valid with no messages.
        /// </summary>
        private sealed class ValidationState
        {
            public readonly List<OutputMessage> Messages = new List<OutputMessage>();

            public bool IsValid
            {
                get
                {
                    return isValid;
                }

                set
                {
                    isValid = value;
                }
            }

            private bool isValid = true;
        }

        private ValidationState PrepareResultTable(SolverInteropContext localContext, TableKind table, short loadCombinationIndex, CombinationType resultType)
        {
            // Checks run in this order. Reaction tables are always valid, soil tables need a
            // positive AllNumbers slot 2, envelope tables need service combinations and moment
            // tables need ultimate ones. The per-combination tables then consult the result info
            // arrays at the combined combination index.
            var resultStr = new ValidationState();
            resultStr.IsValid = false;

            if (table == TableKind.Reactions ||
                table == TableKind.ServiceReactionEnvelopes ||
                table == TableKind.UltimateReactionEnvelopes ||
                table == TableKind.SumOfReactions)
            {
                resultStr.IsValid = true;
                return resultStr;
            }

            if (table == TableKind.SoilDisplacementAndPressure ||
                table == TableKind.SoilBearingAndDisplacementEnvelopes)
            {
                var data = localContext.Results.AllNumbers;

                // Only the per-combination soil table names its combination, through
                // AddLoadCombMessages, before the no-soil message.
                if (table == TableKind.SoilDisplacementAndPressure &&
                    data[2] <= 0)
                {
                    this.AddLoadCombMessages(localContext, resultStr, loadCombinationIndex, resultType);
                    resultStr.Messages.Add(new OutputMessage("* No Soil assigned!"));
                    resultStr.IsValid = false;

                    return resultStr;
                }

                if (table == TableKind.SoilBearingAndDisplacementEnvelopes &&
                    data[2] <= 0)
                {
                    resultStr.Messages.Add(new OutputMessage("* No Soil assigned!"));
                    resultStr.IsValid = false;

                    return resultStr;
                }
            }

            if (table == TableKind.NodalDisplacementEnvelopes ||
                table == TableKind.SoilBearingAndDisplacementEnvelopes)
            {
                if (SolverStreamExtensions.CountLoadCombinations(localContext.Input, CombinationType.Service) <= 0)
                {
                    resultStr.Messages.Add(new OutputMessage("* No Service combinations defined!"));
                    resultStr.IsValid = false;

                    return resultStr;
                }
            }

            if (table == TableKind.TopMomentEnvelopes ||
                table == TableKind.BottomMomentEnvelopes ||
                table == TableKind.TopDesignMoments ||
                table == TableKind.BottomDesignMoments)
            {
                if (SolverStreamExtensions.CountLoadCombinations(localContext.Input, CombinationType.Ultimate) <= 0)
                {
                    resultStr.Messages.Add(new OutputMessage("* No Ultimate combinations defined!"));
                    resultStr.IsValid = false;

                    return resultStr;
                }
            }

            var rit = localContext.Results.ResultInfo;

            // For these four kinds a null izave array makes the table invalid, and a nonzero entry
            // at the combined index makes it valid at once.
            if (table == TableKind.ForceVectors ||
                table == TableKind.DisplacementVectors ||
                table == TableKind.SoilDisplacementAndPressure ||
                table == TableKind.ElementNodalMoments)
            {
                if (rit.izave == null)
                {
                    resultStr.IsValid = false;
                    return resultStr;
                }

                if (rit.izave[loadCombinationIndex] != 0)
                {
                    resultStr.IsValid = true;
                    return resultStr;
                }
            }

            // Force and displacement vector tables are valid here even when their izave entry is
            // zero; only the soil and element moment tables go on to the PatternIndices check.
            if (table != TableKind.SoilDisplacementAndPressure &&
                table != TableKind.ElementNodalMoments)
            {
                resultStr.IsValid = true;
                return resultStr;
            }

            if (rit.PatternIndices == null)
            {
                resultStr.IsValid = false;
                return resultStr;
            }

            _ = rit.PatternIndices[loadCombinationIndex];

            resultStr.IsValid = true;
            return resultStr;
        }

        /// <summary>
        /// Scans the soil summary file and stops at the first record whose pressure exceeds the
        /// soil's allowable value; a missing file means no exceedance. The file is opened directly,
        /// not through the cache.
        /// </summary>
        private bool CheckAllowablePressures(SolverInteropContext localContext)
        {
            bool hasExceededSoilPressure = false;
            var stream = this.solverFiles.OpenRead(SolverFileKind.SoilSummary);

            if (stream != null)
            {
                using (stream)
                {
                    short numNodes = (short)SolverStreamExtensions.ReadUShort(stream);
                    var nodesIds = new short[numNodes];

                    SolverStreamExtensions.ReadArray(stream, nodesIds, numNodes, 0);

                    for (int nodeNumber = 0; nodeNumber < numNodes; nodeNumber++)
                    {
                        // Each 24-byte record holds two halves of float, float, ushort, ushort.
                        // The skips land on the second half's second float, the same value
                        // ReadSoilBearingAndDisplacementEnvelope shows as CompressionQz. It is raw
                        // solver output, so IsPressureExceeded applies the context's
                        // PressureConversionFactor because the factor passed is null.
                        SolverStreamExtensions.SeekTo(stream, 4L, SeekOrigin.Current);
                        SolverStreamExtensions.ReadFloat(stream);
                        SolverStreamExtensions.SeekTo(stream, 4L, SeekOrigin.Current);
                        SolverStreamExtensions.SeekTo(stream, 4L, SeekOrigin.Current);
                        float soilActive = SolverStreamExtensions.ReadFloat(stream);
                        SolverStreamExtensions.SeekTo(stream, 4L, SeekOrigin.Current);

                        // The ids from the header are passed to IsPressureExceeded as element ids,
                        // the same ids the envelope reader stores as ElementId.
                        short nodeId = nodesIds[nodeNumber];

                        if (this.IsPressureExceeded(localContext, nodeId, soilActive, null))
                        {
                            hasExceededSoilPressure = true;
                            break;
                        }
                    }
                }
            }

            return hasExceededSoilPressure;
        }

        /// <summary>
        /// Reads both halves of every post-design record and returns true at the first status 1 or
        /// 2 equal to 7 or 8, the codes AddDesignMoments shows as Failed and ExceedsMaximum. A
        /// missing file, or a count of zero or less, also returns true. Status 0 is never checked.
        /// </summary>
        private bool CheckFailedElementsInPostDesign(SolverInteropContext localContext)
        {
            var stream = this.solverFiles.OpenRead(SolverFileKind.PostDesign);

            if (stream == null)
            {
                return true;
            }

            using (stream)
            {
                short numberOfRecords = (short)SolverStreamExtensions.ReadUShort(stream);

                if (numberOfRecords <= 0)
                {
                    return true;
                }

                short[] statuses = new short[3]; //top, shear, and bottom order
                float[] values = new float[9];
                ushort[] nodeList = new ushort[4];

                for (short count = 0; count < numberOfRecords; count++)
                {
                    for (short type = 0; type <= 1; type++)
                    {
                        if (!this.ReadDesignRecord(localContext, stream, (ushort)numberOfRecords, (ushort)count, values, nodeList, 0, type, statuses))
                        {
                            return false;
                        }

                        for (int k = 1; k <= 2; k++)
                        {
                            if (statuses[k] == 7)
                            {
                                return true;
                            }

                            if (statuses[k] == 8)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        private void AddLoadCombMessages(SolverInteropContext localContext, ValidationState result, short comb, CombinationType resultType)
        {
            // Adds one line naming the combination. comb is the combined index, which
            // GetLoadCombinationName splits back into service or ultimate.
            const string serviceStr = "Service";
            const string ultiStr = "Ultimate";

            string str;
            if (resultType == CombinationType.Service)
            {
                str = serviceStr;
            }
            else
            {
                str = ultiStr;
            }

            result.Messages.Add(new OutputMessage(str + " Load Combination: " + this.GetLoadCombinationName(localContext.Input, comb)));
        }

        private string GetLoadCombinationName(MainStorageModel inputModel, int combIndex)
        {
            // Resolves a combined index: values below the service count name a service
            // combination, and higher values lose the service count and name an ultimate one. With
            // 3 service combinations, 4 gives ultimate definition 1 and 2 gives service definition
            // 2. A negative index returns null.
            if (combIndex < 0)
            {
                return null;
            }

            CombinationType loadCombType;
            if (combIndex >= SolverStreamExtensions.CountLoadCombinations(inputModel, CombinationType.Service))
            {
                combIndex -= SolverStreamExtensions.CountLoadCombinations(inputModel, CombinationType.Service);
                loadCombType = CombinationType.Ultimate;
            }
            else
            {
                loadCombType = CombinationType.Service;
            }

            var affectedComb = loadCombType != CombinationType.Service ?
                inputModel.UltimateLoadCombinationDefinitions[combIndex] :
                inputModel.ServiceLoadCombinationDefinitions[combIndex];

            return affectedComb.Label;
        }

        #region  🔒 Streams and binary files 🔒

        /// <summary>
        /// Returns the cached stream for this kind when one exists, at whatever position the last
        /// read left it, so every reader seeks to an absolute offset before reading. Otherwise the
        /// file is opened and, when its length is within streamCachingLimit, copied into a
        /// MemoryStream that replaces it. If copying throws, the exception is swallowed and the
        /// original stream is cached instead. A null result is stored too, so the next call tries
        /// to open the file again. Cached streams belong to the cache; only ReleaseStreams disposes
        /// them.
        /// </summary>
        private Stream OpenBinarySolverFile(SolverFileKind fileTypeCode)
        {
            int fileId = (int)fileTypeCode;

            var cachedStream = streamsByFileCode[fileId];

            if (cachedStream != null)
            {
                return cachedStream;
            }

            Stream stream = SolverFiles.OpenRead(fileTypeCode);

            if (stream != null && stream.Length <= streamCachingLimit)
            {
                try
                {
                    // The length is cast to int for the initial capacity; this holds because the
                    // limit is far below int.MaxValue.
                    var memStream = new MemoryStream((int)stream.Length);

                    stream.CopyTo(memStream, 1 * cacheCode);

                    Ignore.Exception<Exception>(() => stream.Dispose(), null);

                    stream = memStream;
                    // Rewinds the copy so readers start from byte 0, as they would with a freshly
                    // opened file.
                    stream.Seek(0, SeekOrigin.Begin);
                }
                catch
                {
                    // Ignored.
                }
            }

            streamsByFileCode[fileId] = stream;

            return stream;
        }

        /// <summary>
        /// Disposes every cached stream, ignoring exceptions from Dispose, and clears its slot.
        /// ProcessTable calls this after each table; streams opened by readers called from
        /// elsewhere stay open until it runs.
        /// </summary>
        public void ReleaseStreams()
        {
            for (int i = 0; i < streamsByFileCode.Length; i++)
            {
                var arrayItem = streamsByFileCode[i];

                if (arrayItem != null)
                {
                    Ignore.Exception<Exception>(() => arrayItem.Dispose(), null);
                    streamsByFileCode[i] = null;
                }
            }
        }

        /// <summary>
        /// Returns the shared buffer, growing it to exactly size when it is too short. The array
        /// can be longer than size and keeps old data past what the caller reads, and growing it
        /// drops the previous array.
        /// </summary>
        private ushort[] GetSliceArrayBuffer(int size)
        {
            if (sliceTemp1Array.Length < size)
            {
                sliceTemp1Array = new ushort[size];
            }

            return sliceTemp1Array;
        }

        #endregion

        /// <summary>
        /// Reads the resultant of the support type for the node and load combination.
        /// </summary>
        /// <param name="localContext">The <see cref="SolverInteropContext"/>.</param>
        /// <param name="supportTypeCode">The support type.</param>
        /// <param name="loadCombinationIndex">The load combination index.</param>
        /// <param name="nodeId">The node id.</param>
        internal float? GetSpringForce(SolverInteropContext localContext, ReactionKind supportTypeCode, short loadCombinationIndex, ushort nodeId)
        {
            // Both reaction factors being zero is taken to mean PerformPreSolverActions has not
            // run on this instance, as when only DrawContours has been called. The factors are
            // computed here so the values below come out in input units.
            if (reactionForceUnit == 0 && reactionMomentUnit == 0)
            {
                PerformPreSolverActions(localContext);
            }

            float value;

            // Each support group has its own result file. The direction is the kind's offset from
            // its group's first kind, so Soil, Springs and Piles use 0, while RestraintsMx and
            // RestraintsMy use 1 and 2, and the slaved kinds follow the same pattern. Unlisted
            // kinds and values that are not found give null.
            switch (supportTypeCode)
            {
                case ReactionKind.Soil:
                    if (ReadNodeResult(localContext, SolverFileKind.SoilSupportResultantZ, (short)(supportTypeCode - ReactionKind.Soil), loadCombinationIndex, nodeId, out value))
                    {
                        return value;
                    }

                    break;
                case ReactionKind.Springs:
                    if (ReadNodeResult(localContext, SolverFileKind.SpringSupportResultant, (short)(supportTypeCode - ReactionKind.Springs), loadCombinationIndex, nodeId, out value))
                    {
                        return value;
                    }

                    break;
                case ReactionKind.Piles:
                    if (ReadNodeResult(localContext, SolverFileKind.PileSupportResultant, (short)(supportTypeCode - ReactionKind.Piles), loadCombinationIndex, nodeId, out value))
                    {
                        return value;
                    }

                    break;
                case ReactionKind.Restraints:
                case ReactionKind.RestraintsMx:
                case ReactionKind.RestraintsMy:
                    if (ReadNodeResult(localContext, SolverFileKind.RestraintNodeResultant, (short)(supportTypeCode - ReactionKind.Restraints), loadCombinationIndex, nodeId, out value))
                    {
                        return value;
                    }

                    break;
                case ReactionKind.Slaved:
                case ReactionKind.SlavedMx:
                case ReactionKind.SlavedMy:
                    if (ReadNodeResult(localContext, SolverFileKind.SlavedNodeResultant, (short)(supportTypeCode - ReactionKind.Slaved), loadCombinationIndex, nodeId, out value))
                    {
                        return value;
                    }

                    break;
            }

            return null;
        }

        #region  🔒 Read values from solver result 🔒

        /// <summary>
        /// Appends the state's messages instead of replacing them, so applying to the same table
        /// twice duplicates them. Validity and ItemsPerRow are overwritten.
        /// </summary>
        private void Apply<T>(ResultCollection<T> table, ValidationState state, int itemsPerRow = 1)
        {
            table.TableMessages.AddRange(state.Messages);
            table.CheckResult = state.IsValid;
            table.ItemsPerRow = itemsPerRow;
        }

        /// <summary>
        /// Reads the four nodes of one element record into nodesArray and their values into
        /// resultArray, valuesCount floats per node. The file starts with a count and one int data
        /// offset per combination at 2 + 4 × index. An offset of 0 returns true without touching
        /// the arrays, so they keep the previous element's data. Records are (4 × valuesCount + 2)
        /// × 4 bytes, 104 for six values, and only the first four values of each node are scaled by
        /// the reaction force factor.
        /// </summary>
        private bool ReadElementMomentRecord(SolverInteropContext localContext, Stream stream, ushort numberOfRecords, short loadCombinationIndex, ushort elementIndex, ushort[] nodesArray, float[] resultArray, short valuesPerNode = 4)
        {
            short valuesCount = valuesPerNode;

            if (numberOfRecords == 0)
            {
                numberOfRecords = SolverStreamExtensions.ReadUShort(stream);
            }

            SolverStreamExtensions.SeekTo(stream, 2 + loadCombinationIndex * 4, SeekOrigin.Begin);
            long position = SolverStreamExtensions.ReadInt(stream);

            if (position == 0)
            {
                return true;
            }

            SolverStreamExtensions.SeekTo(stream, position + (4L * valuesCount + 2L) * 4L * elementIndex, SeekOrigin.Begin);

            for (int node = 0; node < 4; node++)
            {
                nodesArray[node] = SolverStreamExtensions.ReadUShort(stream);
                SolverStreamExtensions.ReadArray(stream, resultArray, valuesCount, node * valuesCount);

                for (short value = 0; value < 4; value++)
                {
                    resultArray[node * valuesCount + value] = (float)localContext.ForceConverter.Convert(localContext.SolverUnits.MAT_FORCE_UNIT, (ForceUnit)localContext.InputUnits.ReactionForce.UnitCode, resultArray[node * valuesCount + value]);
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the ultimate ElementNodalMoments entry for one combination from two files read
        /// side by side: six moment values per node from the moment file and four design values per
        /// node from the design moment file. A zero offset for the combination adds nothing and
        /// returns true. The element count sits just after the npatn offsets of the header.
        /// </summary>
        private bool ReadElementNodalMoments(SolverInteropContext localContext, ValidationState result, short loadCombinationIndex, ushort fromNode, ushort toNode)
        {
            var fileMoments = OpenBinarySolverFile(SolverFileKind.ElementMomentResults);

            if (fileMoments == null)
            {
                return false;
            }

            var fileDesignMoments = OpenBinarySolverFile(SolverFileKind.ElementDesignMomentResults);

            SolverStreamExtensions.SeekTo(fileMoments, 2L + 4L * loadCombinationIndex, SeekOrigin.Begin);

            if (SolverStreamExtensions.ReadInt(fileMoments) == 0)
            {
                return true;
            }

            SolverStreamExtensions.SeekTo(fileMoments, 2L + 4L * localContext.Results.ResultInfo.npatn, SeekOrigin.Begin);
            short numberOfElements = (short)SolverStreamExtensions.ReadUShort(fileMoments);

            // loadCombinationIndex is the combined index, so the service count is subtracted to
            // index the ultimate list.
            int iindex = GetLoadCombIndexRelativeToAllLoadComb(localContext, CombinationType.Ultimate, loadCombinationIndex);

            var userValue = localContext.Results.ElementNodalMoments[iindex];
            userValue.ItemsPerRow = 1;

            var resultArray = new float[24];
            var designMomentArray = new float[24];
            var nodesArrayBuffer = new ushort[4];

            for (int index = fromNode; index <= toNode; index++)
            {
                // Element ids are 1-based here, and ids below 1 or past the element count end the
                // loop. A failed read of either file also stops the loop without returning failure.
                if (index > numberOfElements || index < 1 ||
                    !this.ReadElementMomentRecord(localContext, fileMoments, localContext.Results.ResultInfo.npatn, loadCombinationIndex, (ushort)(index - 1), nodesArrayBuffer, resultArray, 6) ||
                    !this.ReadElementMomentRecord(localContext, fileDesignMoments, localContext.Results.ResultInfo.npatn, loadCombinationIndex, (ushort)(index - 1), nodesArrayBuffer, designMomentArray, 4))
                {
                    break;
                }

                var surfaceMoments = new List<NodalMoment>();
                for (short rowIndex = 0; rowIndex < 4; rowIndex++)
                {
                    // A node id of 0 marks an unused corner and gives no row.
                    if (nodesArrayBuffer[rowIndex] != 0)
                    {
                        // Moments are stored six per node and design values four per node, so
                        // corner 2 starts at position 12 in one array and 8 in the other.
                        int arrayPosition = rowIndex * 6;

                        var Value = new NodalMoment();
                        Value.NodeId = nodesArrayBuffer[rowIndex];
                        Value.Mxx = resultArray[arrayPosition + 0];
                        Value.Myy = resultArray[arrayPosition + 1];
                        Value.Mxy = resultArray[arrayPosition + 2];
                        Value.Mr1 = resultArray[arrayPosition + 3];
                        Value.Mr2 = resultArray[arrayPosition + 4];
                        Value.Angle = resultArray[arrayPosition + 5];
                        Value.TopMux = designMomentArray[rowIndex * 4 + 0];
                        Value.TopMuy = designMomentArray[rowIndex * 4 + 1];
                        Value.BottomMux = designMomentArray[rowIndex * 4 + 2];
                        Value.BottomMuy = designMomentArray[rowIndex * 4 + 3];

                        surfaceMoments.Add(Value);
                    }
                }

                // Each element becomes a one-row collection, with the validation state applied,
                // before being appended; elements with no nodes add nothing.
                if (surfaceMoments.Any())
                {
                    var t = new ResultCollection<ElementNodalMoments>
                    {
                        new ElementNodalMoments { ElementId = index, NodalElements = surfaceMoments }
                    };

                    Apply(t, result, 1);
                    userValue.AddRange(t);
                }
            }

            localContext.Results.ElementNodalMoments.Add(userValue);

            return true;
        }

        /// <summary>
        /// Looks up a node's envelope in a file laid out as an int count, count pairs of ushort
        /// (0-based node, direction), then 12-byte records of min float, max float and two 1-based
        /// combination indices. Record i therefore starts at 4 + 4 × count + 12 × i; with 10 pairs,
        /// record 3 starts at 80. Direction 0 uses the reaction force factor and other directions
        /// the reaction moment factor, both computed here from the context. A missing file, an
        /// empty file or no match returns false with zero outputs.
        /// </summary>
        private bool ReadEnvelopeValues(SolverFileKind fileCode, short direction, ushort nodeId, out float valMin, out float valMax, out short minLoadCombAffected1Based, out short maxLoadCombAffected1Based, SolverInteropContext localContext)
        {
            bool found = false;
            valMin = 0.0f;
            valMax = 0.0f;
            minLoadCombAffected1Based = 0;
            maxLoadCombAffected1Based = 0;

            var stream = OpenBinarySolverFile(fileCode);

            if (stream == null)
            {
                return false;
            }

            SolverStreamExtensions.SeekTo(stream, 0L, SeekOrigin.Begin);
            // The count here is a 4-byte int, unlike the 2-byte counts at the start of the other
            // files.
            int numberOfCases = SolverStreamExtensions.ReadInt(stream);

            if (numberOfCases <= 0)
            {
                return false;
            }

            ushort[] nodeCombArrayBuffer = this.GetSliceArrayBuffer(2 * numberOfCases);//array of node, direction pairs
            SolverStreamExtensions.ReadArray(stream, nodeCombArrayBuffer, 2 * numberOfCases, 0);
            long posArrIndex = -1;

            for (int i = 0; i < numberOfCases; i++)//find the array position of the desired node
            {
                // Stored node numbers are 0-based, so 1 is added before comparing with the 1-based
                // nodeId; the first matching pair wins.
                if (nodeCombArrayBuffer[2 * i] + 1 == nodeId && nodeCombArrayBuffer[2 * i + 1] == direction)
                {
                    posArrIndex = i;
                    break;
                }
            }

            if (posArrIndex > -1)
            {
                long posOfValue = 4L + 2L * numberOfCases * 2L + 2L * posArrIndex * 6L;
                SolverStreamExtensions.SeekTo(stream, posOfValue, SeekOrigin.Begin);

                valMin = SolverStreamExtensions.ReadFloat(stream);
                valMax = SolverStreamExtensions.ReadFloat(stream);
                minLoadCombAffected1Based = SolverStreamExtensions.ReadShort(stream);
                maxLoadCombAffected1Based = SolverStreamExtensions.ReadShort(stream);

                if (direction == 0)
                {
                    float constant = (float)ForceConverter.GetForceConversionFactor(localContext.SolverUnits.MAT_FORCE_UNIT, (ForceUnit)localContext.InputUnits.ReactionForce.UnitCode);
                    valMin = valMin * constant;
                    valMax = valMax * constant;
                }
                else
                {
                    float constant = (float)MomentConverter.GetMomentConversionFactor(localContext.SolverUnits.MAT_MOMENT_UNIT, (MomentUnit)localContext.InputUnits.ReactionMoment.UnitCode);
                    valMin = valMin * constant;
                    valMax = valMax * constant;
                }

                found = true;
            }

            return found;
        }

        private bool ReadReactionEnvelope(ReactionKind supportReactionClass, ushort nodeId, ref ReactionRange result, short envelopeType, SolverInteropContext localContext)
        {
            bool found = false;
            SolverFileKind fileType;
            int direction;

            // Maps a reaction kind to the service max file of its group and to a direction within
            // that group. Kinds not listed return false without touching result.
            switch (supportReactionClass)
            {
                case ReactionKind.Soil:
                    fileType = SolverFileKind.SoilSupportCombinationForceMax;
                    direction = supportReactionClass - ReactionKind.Soil;
                    break;
                case ReactionKind.Springs:
                    fileType = SolverFileKind.SpringSupportCombinationForceMax;
                    direction = supportReactionClass - ReactionKind.Springs;
                    break;
                case ReactionKind.Piles:
                    fileType = SolverFileKind.PileSupportCombinationForceMax;
                    direction = supportReactionClass - ReactionKind.Piles;
                    break;
                case ReactionKind.Restraints:
                case ReactionKind.RestraintsMx:
                case ReactionKind.RestraintsMy:
                    fileType = SolverFileKind.RestraintsCombinationMomentMax;
                    direction = supportReactionClass - ReactionKind.Restraints;
                    break;
                case ReactionKind.Slaved:
                case ReactionKind.SlavedMx:
                case ReactionKind.SlavedMy:
                    fileType = SolverFileKind.SlavedNodeCombinationResultantMax;
                    direction = supportReactionClass - ReactionKind.Slaved;
                    break;
                default:
                    return found;
            }

            // An ultimate envelope uses the file kind whose value is one higher than the service
            // one.
            if (envelopeType == 1)
            {
                fileType += 1;
            }

            found = this.ReadEnvelopeValues(fileType, (short)direction, nodeId, out float minValue, out float maxValue, out short minLoadComb, out short maxLoadComb, localContext);

            if (found)
            {
                result.ReactionMinValue = minValue;
                // Combination names default to empty. A stored index of 0 means no combination;
                // any other value, less one, is looked up as a combined index.
                result.ReactionMinValueLdComb = string.Empty;
                result.ReactionMaxValue = maxValue;
                result.ReactionMaxValueLdComb = string.Empty;

                if (minLoadComb > 0)
                {
                    result.ReactionMinValueLdComb = this.GetLoadCombinationName(localContext.Input, minLoadComb - 1);
                }

                if (maxLoadComb > 0)
                {
                    result.ReactionMaxValueLdComb = this.GetLoadCombinationName(localContext.Input, maxLoadComb - 1);
                }
            }

            return found;
        }

        /// <summary>
        /// Clears the collection for this combination and adds the sum if the file has one,
        /// returning true even when no sum is found. It relies on reactionTypesFlags from a
        /// preceding ReadReactions call for the same table.
        /// </summary>
        private bool ReadSumOfReactions(SolverInteropContext localContext, short loadCombinationIndex, CombinationType resultType)
        {
            int resultIndex = GetLoadCombIndexRelativeToAllLoadComb(localContext, resultType, loadCombinationIndex);

            // The index is made relative to the service or ultimate list before the collection is
            // selected.
            var currentSum = (resultType == CombinationType.Service ? localContext.Results.ServiceSumOfReactions : localContext.Results.UltimateSumOfReactions)[resultIndex];

            currentSum.Clear();

            var sum = this.GetSumOfReactions(localContext, loadCombinationIndex);

            if (sum != null)
            {
                currentSum.Add(sum);
            }

            return true;
        }

        /// <summary>
        /// Reads all nine reaction kinds for every node in the range through GetSpringForce and
        /// adds a row for each node with at least one value. A flag turns on when any node in the
        /// range has that kind, and GetReacIsDefined later uses the flags for the sums.
        /// </summary>
        private bool ReadReactions(SolverInteropContext localContext, ValidationState result, short loadCombinationIndex, ushort fromNode, ushort toNode, CombinationType resultType)
        {
            var resultArray = new float?[9];

            int iindex = GetLoadCombIndexRelativeToAllLoadComb(localContext, resultType, loadCombinationIndex);

            var supportReaction = (resultType == CombinationType.Service ? localContext.Results.ServiceReactions : localContext.Results.UltimateReactions)[iindex];

            Apply(supportReaction, result, 1);

            // 9 is the number of possible reactions. (Soil, Spring, Pile, (Nodal Restraints: Rx,Mx,My),  (Slaved Nodes: Rx,Mx,My))
            reactionTypesFlags = new bool[9];

            for (short nodeId = (short)fromNode; nodeId <= toNode; nodeId++)
            {
                for (var index = ReactionKind.Soil; index <= ReactionKind.SlavedMy; index++)
                {
                    resultArray[(int)index] = this.GetSpringForce(localContext, index, loadCombinationIndex, (ushort)nodeId);

                    if (HasValue(resultArray[(int)index]))
                    {
                        reactionTypesFlags[(int)index] = true;
                    }
                }

                if (HasAnyValue(resultArray))
                {
                    supportReaction.Add(CreateNodalForces((ushort)nodeId, resultArray));
                }
            }

            return true;
        }

        /// <summary>
        /// The file holds a short case count and int data offsets at 2 + 4 × index. After npatn
        /// offsets come the centre of gravity as three floats and a short reaction count. At the
        /// case's offset, seven vectors of three floats follow, read by ReadVectors as soil,
        /// springs, piles, restraints, slaved nodes, total reactions and total loads. An index past
        /// the count, or an offset of zero or less, gives null.
        /// </summary>
        private SumOfReactionsDto GetSumOfReactions(SolverInteropContext localContext, short loadCombinationIndex)
        {
            var stream = OpenBinarySolverFile(SolverFileKind.SumOfReactionsResults);

            if (stream == null)
            {
                return null;
            }

            SolverStreamExtensions.SeekTo(stream, 0L, SeekOrigin.Begin);
            short numberOfCases = SolverStreamExtensions.ReadShort(stream);

            if (loadCombinationIndex >= numberOfCases)
            {
                return null;
            }

            SolverStreamExtensions.SeekTo(stream, 2L + 4L * loadCombinationIndex, SeekOrigin.Begin);
            int position = SolverStreamExtensions.ReadInt(stream);

            if (position <= 0)
            {
                return null;
            }

            SolverStreamExtensions.SeekTo(stream, 2L + 4L * localContext.Results.ResultInfo.npatn, SeekOrigin.Begin);
            SolverStreamExtensions.ReadArray(stream, tempFloatArray, 3, 0);

            float xCord = tempFloatArray[0];
            float yCord = tempFloatArray[1];

            // Only the first two floats are used. Both are scaled by the geometry factor, so
            // PerformPreSolverActions must have run first.
            xCord *= geometryDimensionUnit;
            yCord *= geometryDimensionUnit;

            short numberOfReactions = SolverStreamExtensions.ReadShort(stream);

            var sumTable = new SumOfReactionsDto();

            SolverStreamExtensions.SeekTo(stream, position, SeekOrigin.Begin);

            sumTable.CenterOfGravityX = xCord;
            sumTable.CenterOfGravityY = yCord;
            sumTable.Soil = ReadVectors(localContext, 0, stream, numberOfReactions);
            sumTable.Springs = ReadVectors(localContext, 1, stream, numberOfReactions);
            sumTable.Piles = ReadVectors(localContext, 2, stream, numberOfReactions);
            sumTable.Restraints = ReadVectors(localContext, 3, stream, numberOfReactions);
            sumTable.SlavedNodes = ReadVectors(localContext, 4, stream, numberOfReactions);
            sumTable.TotalReactions = ReadVectors(localContext, 5, stream, numberOfReactions);
            sumTable.TotalLoads = ReadVectors(localContext, 6, stream, numberOfReactions);
            return sumTable;
        }

        /// <summary>
        /// Reads the next three floats from the stream's current position, so the call order in
        /// GetSumOfReactions decides which vector is which. The first float is scaled as a force
        /// and the other two as moments.
        /// </summary>
        private ReactionValues ReadVectors(SolverInteropContext localContext, int vectorsIndex, Stream stream, short numberOfReaction)
        {
            float[] floatArray = new float[3];
            SolverStreamExtensions.ReadArray(stream, floatArray, 3, 0);

            float xVal = floatArray[0];
            float yVal = floatArray[1];
            float zVal = floatArray[2];

            xVal *= reactionForceUnit;
            yVal *= reactionMomentUnit;
            zVal *= reactionMomentUnit;

            bool rexist = GetReacIsDefined(vectorsIndex, numberOfReaction);

            return new ReactionValues
            {
                IsReactionPresent = rexist,
                Fz = xVal,
                Mx = yVal,
                My = zVal
            };
        }

        /// <summary>
        /// Vectors before the last two are present only when ReadReactions saw that kind; the last
        /// two, the totals, always count as present. With 7 reactions, indices 0 to 2 use their own
        /// flag, 3 uses any restraint flag (3 to 5), 4 uses any slaved flag (6 to 8), and 5 and 6
        /// return true.
        /// </summary>
        private bool GetReacIsDefined(int vectorsIndex, int numberOfReaction)
        {
            if (vectorsIndex < numberOfReaction - 2)
            {
                if (vectorsIndex < 3)
                {
                    return reactionTypesFlags[vectorsIndex];
                }

                if (vectorsIndex == 3)
                {
                    return reactionTypesFlags[3] || reactionTypesFlags[4] || reactionTypesFlags[5];
                }

                return reactionTypesFlags[6] || reactionTypesFlags[7] || reactionTypesFlags[8];
            }

            return true;
        }

        private NodalForces CreateNodalForces(ushort nodeId, float?[] values)
        {
            // values is indexed in ReactionKind order, the same order in which ReadReactions fills
            // it.
            return new NodalForces
            {
                NodeId = nodeId,
                SoilFz = values[0],
                SpringFz = values[1],
                PileFz = values[2],
                RestraintFz = values[3],
                RestraintMx = values[4],
                RestraintMy = values[5],
                SlavedNodeFz = values[6],
                SlavedNodeMx = values[7],
                SlavedNodeMy = values[8]
            };
        }

        private bool HasAnyValue(float?[] values)
        {
            // Checks the same nine slots that ReadReactions fills, Soil through SlavedMy, by their
            // integer values.
            for (var index = ReactionKind.Soil; index <= ReactionKind.SlavedMy; index++)
            {
                if (HasValue(values[(int)index]))
                {
                    return true;
                }
            }

            return false;
        }

        private bool HasValue(float? value)
        {
            return value.HasValue;
        }

        /// <summary>
        /// Reads one node's value for one combination. The file holds a short case count, then int
        /// data offsets at 2 + 4 × index, then at 2 + 4 × count an int pair count followed by that
        /// many pairs of ushort (0-based node, direction). The value for pair i is the float at
        /// dataOffset + 4 × i, so pair 3 with offset 1000 sits at 1012. Direction 0 is scaled by
        /// the reaction force field and other directions by the reaction moment field. Every lookup
        /// failure returns false with 0.
        /// </summary>
        private bool ReadNodeResult(SolverInteropContext localContext, SolverFileKind fileCode, short direction, short loadCombinationIndex, ushort nodeId, out float valueInBase)
        {
            bool found = false;

            var stream = this.OpenBinarySolverFile(fileCode);

            valueInBase = 0.0f;

            if (stream == null)
            {
                return false;
            }

            SolverStreamExtensions.SeekTo(stream, 0L, SeekOrigin.Begin);
            short numberOfCases = SolverStreamExtensions.ReadShort(stream);

            // loadCombinationIndex here is the combined index from ProcessTable, compared with the
            // file's own case count.
            if (loadCombinationIndex >= numberOfCases)
            {
                return false;
            }

            SolverStreamExtensions.SeekTo(stream, 2L + 4L * loadCombinationIndex, SeekOrigin.Begin);
            int positionOfData = SolverStreamExtensions.ReadInt(stream);

            if (positionOfData <= 0)
            {
                return false;
            }

            SolverStreamExtensions.SeekTo(stream, 2L + 4L * numberOfCases, SeekOrigin.Begin);
            int numberOfPairs = SolverStreamExtensions.ReadInt(stream);

            if (numberOfPairs <= 0)
            {
                return false;
            }

            ushort[] nodeCombArrayBuffer = this.GetSliceArrayBuffer(2 * numberOfPairs);
            SolverStreamExtensions.ReadArray(stream, nodeCombArrayBuffer, 2 * numberOfPairs, 0);//get pointer array inside file
            long posArrIndex = -1;

            for (long i = 0; i < numberOfPairs; i++)//find the array position of the desired node
            {
                int nodeNum = nodeCombArrayBuffer[2 * i] + 1;
                int directionNum = nodeCombArrayBuffer[2 * i + 1];

                if (nodeNum == nodeId && directionNum == direction)
                {
                    posArrIndex = i;
                    break;
                }
            }

            if (posArrIndex > -1)
            {
                long posOfValue = positionOfData + posArrIndex * 4L;//compute the position inside the file of search
                SolverStreamExtensions.SeekTo(stream, posOfValue, SeekOrigin.Begin);
                valueInBase = SolverStreamExtensions.ReadFloat(stream);

                if (direction == 0)
                {
                    valueInBase = valueInBase * reactionForceUnit;
                }
                else
                {
                    valueInBase = valueInBase * reactionMomentUnit;
                }

                found = true;
            }

            return found;
        }

        private bool TryGetPressure(ReactionRange[] results, ushort nodeId, ReactionKind firstKind, ReactionKind lastKind, short envelopeType, short valueType, SolverInteropContext localContext)
        {
            if (firstKind - lastKind == 2)
            {
                return false;
            }

            bool success = false;

            // Fills results at each kind's integer value from firstKind to lastKind, and returns
            // true when at least one kind had an envelope. Slots for kinds that were not found
            // keep the values from their last Clear.
            for (var kind = firstKind; kind <= lastKind; kind++)
            {
                if (this.ReadReactionEnvelope(kind, nodeId, ref results[(int)kind], envelopeType, localContext))
                {
                    success = true;
                }
            }

            return success;
        }

        private int GetLoadCombIndexRelativeToAllLoadComb(SolverInteropContext localContext, CombinationType resultType, short loadCombinationIndex)
        {
            // Undoes the shift applied in ProcessTable: ultimate indices lose the service count,
            // and service indices stay as they are. With 3 service combinations, combined index 4
            // gives 1.
            if (resultType == CombinationType.Ultimate)
            {
                loadCombinationIndex = (short)(loadCombinationIndex - SolverStreamExtensions.CountLoadCombinations(localContext.Input, CombinationType.Service));
            }

            return loadCombinationIndex;
        }

        /// <summary>
        /// Reads three values per node for the combination from the force or displacement vector
        /// file, and appends one row per id in the range to the service or ultimate collection.
        /// </summary>
        private bool ReadElementForcesAndMoments(SolverInteropContext localContext, ValidationState result, short loadCombinationIndex, ushort fromNode, ushort toNode, CombinationType resultType, bool isForceVector = true)
        {
            float[,] resultArray = this.GetDisplacementResultTable(localContext, fromNode, toNode, loadCombinationIndex, resultType, isForceVector);

            int resultIndex = GetLoadCombIndexRelativeToAllLoadComb(localContext, resultType, loadCombinationIndex);

            if (isForceVector)
            {
                var forceVectors = (resultType == CombinationType.Service ? localContext.Results.ServiceForceVectors : localContext.Results.UltimateForceVectors)[resultIndex];
                AddElementForceVector(forceVectors, result, resultArray, fromNode, toNode);
            }
            else
            {
                var displacementVectors = (resultType == CombinationType.Service ? localContext.Results.ServiceDisplacementVectors : localContext.Results.UltimateDisplacementVectors)[resultIndex];
                AddElementDisplacementVector(displacementVectors, result, resultArray, fromNode, toNode);
            }

            return true;
        }

        /// <summary>
        /// Adds a row for every id from fromNode to toNode, including ids the table reader stopped
        /// before; those rows keep values of 0.
        /// </summary>
        private void AddElementForceVector(ResultCollection<NodalForceVector> values, ValidationState message, float[,] arrayVals, int fromNode, int toNode)
        {
            for (int nodeId = fromNode; nodeId <= toNode; nodeId++)
            {
                int arrayIndex = nodeId - fromNode;

                values.Add(new NodalForceVector
                {
                    NodeId = nodeId,
                    ForcePz = arrayVals[arrayIndex, 0],
                    MomentMx = arrayVals[arrayIndex, 1],
                    MomentMy = arrayVals[arrayIndex, 2]
                });
            }

            Apply(values, message, 1);
        }

        private void AddElementDisplacementVector(ResultCollection<NodalDisplacement> values, ValidationState message, float[,] arrayVals, int fromNode, int toNode)
        {
            for (int nodeId = fromNode; nodeId <= toNode; nodeId++)
            {
                int arrayIndex = nodeId - fromNode;

                values.Add(new NodalDisplacement
                {
                    NodeId = nodeId,
                    DispDz = arrayVals[arrayIndex, 0],
                    XRotRx = arrayVals[arrayIndex, 1],
                    YRotRy = arrayVals[arrayIndex, 2]
                });
            }

            Apply(values, message, 1);
        }

        /// <summary>
        /// Builds one row of three values per id in the range. An id outside 1 to JointCount, or a
        /// failed read, stops the loop, so later rows stay 0. Displacements scale only the first
        /// value, by the length factor, and leave the two rotations as read. Force vectors scale
        /// the first value by the internal force factor and the other two by the internal moment
        /// factor.
        /// </summary>
        private float[,] GetDisplacementResultTable(SolverInteropContext localContext, int fromNode, int toNode, short loadCombinationIndex, CombinationType resultType, bool isForceVector)
        {
            var result = new float[toNode - fromNode + 1, 3];

            for (int i = fromNode; i <= toNode; i++)
            {
                var delValues = new float[3];

                if (i > localContext.Results.ResultInfo.JointCount || i < 1)
                {
                    break;
                }

                if (!this.ReadElementArrayVals(loadCombinationIndex, (ushort)(i - 1), out delValues, isForceVector ? (short)0 : (short)1))
                {
                    break;
                }

                var multiplicationFactor = new float[2];

                int arrayIndex = i - fromNode;

                result[arrayIndex, 0] = delValues[0];
                result[arrayIndex, 1] = delValues[1];
                result[arrayIndex, 2] = delValues[2];

                if (!isForceVector)
                {
                    multiplicationFactor[0] = (float)LengthConverter.GetLengthConversionFactor(localContext.SolverUnits.MAT_THICKNESS_UNIT, (LengthUnit)localContext.InputUnits.DisplacementTranslation.UnitCode);
                    delValues[0] = delValues[0] * multiplicationFactor[0];
                }
                else
                {
                    multiplicationFactor[0] = (float)ForceConverter.GetForceConversionFactor(localContext.SolverUnits.MAT_FORCE_UNIT, (ForceUnit)localContext.InputUnits.InternalForceForce.UnitCode);
                    multiplicationFactor[1] = (float)MomentConverter.GetMomentConversionFactor(localContext.SolverUnits.MAT_MOMENT_UNIT, (MomentUnit)localContext.InputUnits.InternalForceMoment.UnitCode);
                    delValues[0] = delValues[0] * multiplicationFactor[0];
                    delValues[1] = delValues[1] * multiplicationFactor[1];
                    delValues[2] = delValues[2] * multiplicationFactor[1];
                }

                result[arrayIndex, 0] = delValues[0];
                result[arrayIndex, 1] = delValues[1];
                result[arrayIndex, 2] = delValues[2];
            }

            return result;
        }

        /// <summary>
        /// vectorType 0 reads the force vector file and 1 reads the file kind one past it. With a
        /// nonzero offset for the combination, the three floats for 0-based node n start at offset
        /// + 12 × n; a zero offset returns false.
        /// </summary>
        private bool ReadElementArrayVals(short loadCombinationIndex, ushort nodeId, out float[] fl, short vectorType)
        {
            fl = new float[3];
            var stream = OpenBinarySolverFile(SolverFileKind.ElementForceVectorResults + vectorType);

            if (stream == null)
            {
                return false;
            }

            SolverStreamExtensions.SeekTo(stream, 2 + loadCombinationIndex * 4, SeekOrigin.Begin);
            int dispPosition = SolverStreamExtensions.ReadInt(stream);

            if (dispPosition == 0)
            {
                return false;
            }

            SolverStreamExtensions.SeekTo(stream, dispPosition + 4L * nodeId * 3L, SeekOrigin.Begin);
            SolverStreamExtensions.ReadArray(stream, fl, 3, 0);
            return true;
        }

        private bool ReadReactionEnvelopes(SolverInteropContext localContext, ushort from, ushort to, ValidationState result, short envelopeType = 0)
        {
            var rows = envelopeType == 0 ? localContext.Results.ServiceReactionEnvelopes : localContext.Results.UltimateReactionEnvelopes;
            Apply(rows, result, 1);

            // Stops with false when validation added any message to the table.
            if (rows.TableMessages.Any())
            {
                return false;
            }

            var results = new ReactionRange[9];
            results.ForEachItem((item, index) => results[index] = new ReactionRange());

            // For each node, three groups are read: soil/springs/piles, restraints and slaved
            // nodes. Each group that is found gives a max row followed by a min row. A node with
            // none of the groups is skipped, and missing groups become empty lists.
            for (short id = (short)from; id <= to; id++)
            {
                var reactionEnvelopesDto = new ReactionEnvelopesDto { NodeId = id };

                // The same nine ranges are reused for every node, so they are cleared first to
                // keep the previous node's values out.
                foreach (var seg in results)
                {
                    seg.Clear();
                }

                if (this.TryGetPressure(results, (ushort)id, ReactionKind.Soil, ReactionKind.Piles, envelopeType, 1, localContext))
                {
                    reactionEnvelopesDto.SoilSpringsPiles = new List<SoilSpringReaction>
                    {
                        new SoilSpringReaction
                        {
                            SoilFz = results[0].ReactionMaxValue,
                            SoilLdComb = results[0].ReactionMaxValueLdComb,
                            SpringsFz = results[1].ReactionMaxValue,
                            SpringsLdComb = results[1].ReactionMaxValueLdComb,
                            PileFz = results[2].ReactionMaxValue,
                            PileLdComb = results[2].ReactionMaxValueLdComb
                        },
                        new SoilSpringReaction
                        {
                            SoilFz = results[0].ReactionMinValue,
                            SoilLdComb = results[0].ReactionMinValueLdComb,
                            SpringsFz = results[1].ReactionMinValue,
                            SpringsLdComb = results[1].ReactionMinValueLdComb,
                            PileFz = results[2].ReactionMinValue,
                            PileLdComb = results[2].ReactionMinValueLdComb,
                        },
                    };
                }

                if (this.TryGetPressure(results, (ushort)id, ReactionKind.Restraints, ReactionKind.RestraintsMy, envelopeType, 1, localContext))
                {
                    reactionEnvelopesDto.Restraints = new List<RestraintReaction>{
                        new RestraintReaction
                        {
                            RestraintsFz = results[3].ReactionMaxValue,
                            RestraintsFzLdComb = results[3].ReactionMaxValueLdComb,
                            RestraintsMx = results[4].ReactionMaxValue,
                            RestraintsMxLdComb = results[4].ReactionMaxValueLdComb,
                            RestraintsMy = results[5].ReactionMaxValue,
                            RestraintsMyLdComb = results[5].ReactionMaxValueLdComb
                        },
                        new RestraintReaction
                        {
                            RestraintsFz = results[3].ReactionMinValue,
                            RestraintsFzLdComb = results[3].ReactionMinValueLdComb,
                            RestraintsMx = results[4].ReactionMinValue,
                            RestraintsMxLdComb = results[4].ReactionMinValueLdComb,
                            RestraintsMy = results[5].ReactionMinValue,
                            RestraintsMyLdComb = results[5].ReactionMinValueLdComb,
                        },
                    };
                }

                if (this.TryGetPressure(results, (ushort)id, ReactionKind.Slaved, ReactionKind.SlavedMy, envelopeType, 1, localContext))
                {
                    reactionEnvelopesDto.SlavedNodes = new List<RestraintReaction>{
                        new RestraintReaction
                        {
                            RestraintsFz = results[6].ReactionMaxValue,
                            RestraintsFzLdComb = results[6].ReactionMaxValueLdComb,
                            RestraintsMx = results[7].ReactionMaxValue,
                            RestraintsMxLdComb = results[7].ReactionMaxValueLdComb,
                            RestraintsMy = results[8].ReactionMaxValue,
                            RestraintsMyLdComb = results[8].ReactionMaxValueLdComb
                        },
                        new RestraintReaction
                        {
                            RestraintsFz = results[6].ReactionMinValue,
                            RestraintsFzLdComb = results[6].ReactionMinValueLdComb,
                            RestraintsMx = results[7].ReactionMinValue,
                            RestraintsMxLdComb = results[7].ReactionMinValueLdComb,
                            RestraintsMy = results[8].ReactionMinValue,
                            RestraintsMyLdComb = results[8].ReactionMinValueLdComb,
                        },
                    };
                }

                if (reactionEnvelopesDto.SoilSpringsPiles?.Any() != true && reactionEnvelopesDto.Restraints?.Any() != true && reactionEnvelopesDto.SlavedNodes?.Any() != true)
                {
                    continue;
                }

                reactionEnvelopesDto.SoilSpringsPiles = reactionEnvelopesDto.SoilSpringsPiles ?? new List<SoilSpringReaction>(0);
                reactionEnvelopesDto.Restraints = reactionEnvelopesDto.Restraints ?? new List<RestraintReaction>();
                reactionEnvelopesDto.SlavedNodes = reactionEnvelopesDto.SlavedNodes ?? new List<RestraintReaction>();

                rows.Add(reactionEnvelopesDto);
            }

            return true;
        }

        /// <summary>
        /// Fills two rows per element for one service combination from the soil bearing file. The
        /// element count sits after the npatn header offsets and is followed by the element ids.
        /// Those ids are taken as ascending, since ids below the range are skipped and the first id
        /// above it ends the loop.
        /// </summary>
        private bool ReadSoilBearingEnvelope(SolverInteropContext localContext, short loadCombIndex, ushort fromNode, ushort toNode)
        {
            int resultIndex = GetLoadCombIndexRelativeToAllLoadComb(localContext, CombinationType.Service, loadCombIndex);
            var result = localContext.Results.ServiceSoilDisplacementAndPressure[resultIndex];
            result.ItemsPerRow = 2;

            const int rowCount = 2; // Determines the maximum iterations which is constant at this method

            var resultArray = new float[24];
            var nodesArrayBuffer = new ushort[4];

            var stream = OpenBinarySolverFile(SolverFileKind.SoilBearingAndDisplacementResult);

            if (stream == null)
            {
                return false;
            }

            // A zero data offset for the combination means no results, so the method returns true
            // with nothing added.
            SolverStreamExtensions.SeekTo(stream, 2 + 4 * loadCombIndex, SeekOrigin.Begin);

            if (SolverStreamExtensions.ReadInt(stream) == 0)
            {
                return true;
            }

            SolverStreamExtensions.SeekTo(stream, 2 + 4 * localContext.Results.ResultInfo.npatn, SeekOrigin.Begin);
            short numberOfRecords = (short)SolverStreamExtensions.ReadUShort(stream);

            if (numberOfRecords <= 0)
            {
                return true;
            }

            var ids = new ushort[numberOfRecords];

            SolverStreamExtensions.ReadArray(stream, ids, numberOfRecords, 0);

            for (int i = 0; i < numberOfRecords; i++)
            {
                if (ids[i] < fromNode)
                {
                    continue;
                }

                if (ids[i] > toNode)
                {
                    break;
                }

                short Id = (short)ids[i];

                // The record is found by its position i in the id list, not by the id itself.
                if (!this.ReadSoilBearingRecord(localContext, stream, (short)localContext.Results.ResultInfo.npatn, loadCombIndex, i, nodesArrayBuffer, resultArray))
                {
                    break;
                }

                // resultArray holds dz then qz for each of four nodes. Row 0 uses nodes 0 and 1
                // (positions 0 to 3) and row 1 uses nodes 2 and 3 (positions 4 to 7). The
                // pressures are already in input units, so IsPressureExceeded gets a factor of 1.
                for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                {
                    int pos = rowIndex * 4;

                    var exceededTension = IsPressureExceeded(localContext, Id, resultArray[pos + 1], 1.0f);
                    var exceededCompression = IsPressureExceeded(localContext, Id, resultArray[pos + 3], 1.0f);

                    var soilBearingAndDisplacement = new ElementDzQz();
                    soilBearingAndDisplacement.LeftDzQz = new NodalCheck
                    {
                        Node = nodesArrayBuffer[rowIndex * 2 + 0],
                        Dz = resultArray[pos + 0],//dz
                        Qz = new ExceedanceCheck { Value = resultArray[pos + 1], Exceeded = exceededTension }
                    };

                    soilBearingAndDisplacement.RightDzQz = new NodalCheck
                    {
                        Node = nodesArrayBuffer[rowIndex * 2 + 1],
                        Dz = resultArray[pos + 2],//dz
                        Qz = new ExceedanceCheck { Value = resultArray[pos + 3], Exceeded = exceededCompression }
                    };

                    // Only the first of the two rows carries the element id.
                    soilBearingAndDisplacement.Element = rowIndex == 0 ? Id : null;

                    result.Add(soilBearingAndDisplacement);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the soil summary file: a count, the ids, then one record per id. The count is read
        /// from the stream's current position, which is the start only for a freshly opened stream,
        /// as it is after ProcessTable releases the cache. Ids are taken as ascending, as in
        /// ReadSoilBearingEnvelope.
        /// </summary>
        private bool ReadSoilBearingAndDisplacementEnvelope(SolverInteropContext localContext, ushort fromNode, ushort toNode)
        {
            var stream = OpenBinarySolverFile(SolverFileKind.SoilSummary);

            if (stream == null)
            {
                return false;
            }

            short numberOfReuslts = (short)SolverStreamExtensions.ReadUShort(stream);

            if (numberOfReuslts <= 0)
            {
                return true;
            }

            SolverStreamExtensions.ReadArray(stream, numberOfReuslts, out ushort[] idArray);

            for (int record = 0; record < numberOfReuslts; record++)
            {
                if (idArray[record] < fromNode)
                {
                    continue;
                }

                if (idArray[record] > toNode)
                {
                    break;
                }

                float[] resultArray = new float[4];
                ushort[] nodesArrayBuffer = new ushort[4];

                short id = (short)idArray[record];

                if (!this.ReadSoilSummaryRecord(localContext, stream, (ushort)numberOfReuslts, (ushort)record, resultArray, nodesArrayBuffer))
                {
                    break;
                }

                /// <summary>
                /// The record's second half gives the compression displacement, pressure and node,
                /// and its second ushort is the 1-based combination index, where 0 shows a hyphen.
                /// </summary>
                bool exceededCompression = IsPressureExceeded(localContext, id, resultArray[3], 1.0F);

                var envelope = new SoilPressureSample();
                envelope.ElementId = id;
                envelope.CompressionDz = resultArray[2];
                envelope.CompressionQz = new ExceedanceCheck { Exceeded = exceededCompression, Value = resultArray[3] };
                envelope.CompressionNode = nodesArrayBuffer[2];
                envelope.LdComb = nodesArrayBuffer[3] > 0 ? this.GetLoadCombinationName(localContext.Input, nodesArrayBuffer[3] - 1) : Strings.StringHyphen;
                envelope.TensionDz = resultArray[0];

                localContext.Results.SoilDisplacementAndPressureEnvelopes.Add(envelope);
            }

            return true;
        }

        /// <summary>
        /// designType 1, used for the bottom table, reads the second half of each post-design
        /// record. Elements from the range are read until an id falls outside 1 to nelem[1] or a
        /// read fails, and each one adds a single design row.
        /// </summary>
        private bool ReadDesignMoments(SolverInteropContext localContext, ValidationState result, ushort fromNode, ushort toNode, bool isBottom)
        {
            short designType = isBottom ? (short)1 : (short)0;
            float[] resultArray = new float[9];
            ushort[] nodesArrayBuffer = new ushort[4];
            short[] statuses = new short[3];

            // The element count comes from the result info rather than the file header, and is
            // passed on so ReadDesignRecord does not read the header.
            short numberOfElements = (short)localContext.Results.ResultInfo.nelem[1];

            var table = isBottom ? localContext.Results.ElementBottomDesignMomentsAndReinforcements : localContext.Results.ElementTopDesignMomentsAndReinforcements;
            Apply(table, result, 1);

            var stream = OpenBinarySolverFile(SolverFileKind.PostDesign);

            if (stream == null)
            {
                return false;
            }

            for (short index = (short)fromNode; index <= toNode; index++)
            {
                if (index > numberOfElements || index < 1 ||
                    !this.ReadDesignRecord(localContext, stream, (ushort)numberOfElements, (ushort)(index - 1), resultArray, nodesArrayBuffer, 0, designType, statuses))
                {
                    break;
                }

                this.AddDesignMoments(localContext, resultArray, nodesArrayBuffer, statuses, index, table);
            }

            return true;
        }

        /// <summary>
        /// Reads one half of each element's moment envelope record, the second half for the bottom
        /// table. Each element adds eight rows through SetMomenInGrid, matching the ItemsPerRow of
        /// 8 applied here.
        /// </summary>
        private bool ReadMomentEnvelope(SolverInteropContext localContext, ValidationState result, ushort fromNode, ushort toNode, bool isBottom)
        {
            short numberOfElements = (short)localContext.Results.ResultInfo.nelem[1];
            var sm = isBottom ? localContext.Results.ElementBottomMomentEnvelopes : localContext.Results.ElementTopMomentEnvelopes;
            Apply(sm, result, 8);
            var stream = OpenBinarySolverFile(SolverFileKind.MomentEnvelopes);

            if (stream == null)
            {
                return false;
            }

            for (short index = (short)fromNode; index <= toNode; index++)
            {
                if (index > numberOfElements || index < 1 ||
                    !this.GetElementMoments(localContext, stream, (ushort)(index - 1), out float[] resultArray, out short[] loadCombinationIndexes, isBottom))
                {
                    break;
                }

                this.SetMomenInGrid(localContext, resultArray, loadCombinationIndexes, index, sm);
            }

            return true;
        }

        /// <summary>
        /// Validation messages, for example when no service combinations exist, make this return
        /// false. Each node from 1 to JointCount in the range gives one row: fArray[0] is the
        /// upward and fArray[1] the downward displacement, and a stored combination index of 0
        /// leaves the name null.
        /// </summary>
        private bool ReadDisplacementEnvelope(SolverInteropContext localContext, ushort fromNodeId, ushort toNodeId, ValidationState result)
        {
            var nodalValue = localContext.Results.NodalDisplacementEnvelopes;
            Apply(nodalValue, result, 1);

            if (nodalValue.TableMessages.Any())
            {
                return false;
            }

            var stream = OpenBinarySolverFile(SolverFileKind.DisplacementZResultEnvelope);

            if (stream == null)
            {
                return false;
            }

            for (ushort nodeId = fromNodeId; nodeId <= toNodeId; nodeId++)
            {
                if (nodeId > localContext.Results.ResultInfo.JointCount || nodeId < 1 ||
                    !this.ReadDisplacementEnvelopeRecord(localContext, stream, (ushort)(nodeId - 1), out float[] fArray, out short[] loadCombinationIndexes))
                {
                    break;
                }

                nodalValue.Add(
                    new VerticalDisplacement
                    {
                        NodeId = nodeId,
                        DownwardDz = fArray[1],
                        UpwardDz = fArray[0],
                        DownwardLdComb = loadCombinationIndexes[1] != 0 ? GetLoadCombinationName(localContext.Input, loadCombinationIndexes[1] - 1) : null,
                        UpwardLdComb = loadCombinationIndexes[0] != 0 ? GetLoadCombinationName(localContext.Input, loadCombinationIndexes[0] - 1) : null
                    });
            }

            return true;
        }

        /// <summary>
        /// Reads one element's four nodes, each with a displacement and a pressure. The record
        /// starts at the combination's data offset plus 40 × recordIndex, as four entries of one
        /// ushort and two floats. Displacements are scaled by the length factor and pressures by
        /// the pressure factor. A zero offset sets nodesArray[0] to 65535 and returns true without
        /// reading.
        /// </summary>
        private bool ReadSoilBearingRecord(SolverInteropContext localContext, Stream fileStream, short numberOfRecords, short loadCombinationIndex, int recordIndex, ushort[] nodesArray, float[] bearingPressureResults)
        {
            float[] unitConstants = new float[2];

            short numberOfCols = 2;

            unitConstants[0] = (float)LengthConverter.GetLengthConversionFactor(localContext.SolverUnits.MAT_THICKNESS_UNIT, (LengthUnit)localContext.InputUnits.DisplacementTranslation.UnitCode);
            unitConstants[1] = (float)ForcePerAreaConverter.GetPressureConversionFactor(localContext.SolverUnits.MAT_QA_UNIT, (ForcePerAreaUnit)localContext.InputUnits.SoilAllowablePressure.UnitCode);

            fileStream.Seek(0, SeekOrigin.Begin);

            if (numberOfRecords == 0)
            {
                numberOfRecords = SolverStreamExtensions.ReadShort(fileStream);
            }

            SolverStreamExtensions.SeekTo(fileStream, 2 + loadCombinationIndex * 4, SeekOrigin.Begin);
            int dataPositionInBytes = SolverStreamExtensions.ReadInt(fileStream);

            if (dataPositionInBytes == 0)
            {
                nodesArray[0] = 65535;
                return true;
            }

            SolverStreamExtensions.SeekTo(fileStream, dataPositionInBytes + (4 * numberOfCols + 2) * 4L * recordIndex, SeekOrigin.Begin);

            for (int i = 0; i < 4; i++)
            {
                nodesArray[i] = SolverStreamExtensions.ReadUShort(fileStream);
                bearingPressureResults[i * numberOfCols] = SolverStreamExtensions.ReadFloat(fileStream);
                bearingPressureResults[i * numberOfCols + 1] = SolverStreamExtensions.ReadFloat(fileStream);

                for (int j = 0; j < 2; j++)
                {
                    bearingPressureResults[i * numberOfCols + j] *= unitConstants[j];
                }
            }

            return true;
        }

        /// <summary>
        /// Reads record recordIndex of the soil summary file. Records start after the 2-byte count
        /// and numberOfRecords 2-byte ids, and each is 24 bytes: with 5 ids, record 2 starts at 2 +
        /// 10 + 48 = 60. Each of the two halves gives two floats and two ushorts; even float
        /// positions are scaled as displacements and odd ones as pressures.
        /// </summary>
        private bool ReadSoilSummaryRecord(SolverInteropContext localContext, Stream fileStream, ushort numberOfRecords, ushort recordIndex, float[] bearingPressureResults, ushort[] nodesArray)
        {
            float[] unitConstants = new float[2];

            unitConstants[0] = (float)LengthConverter.GetLengthConversionFactor(localContext.SolverUnits.MAT_THICKNESS_UNIT, (LengthUnit)localContext.InputUnits.DisplacementTranslation.UnitCode);
            unitConstants[1] = (float)ForcePerAreaConverter.GetPressureConversionFactor(localContext.SolverUnits.MAT_QA_UNIT, (ForcePerAreaUnit)localContext.InputUnits.SoilAllowablePressure.UnitCode);

            fileStream.Seek(0, SeekOrigin.Begin);

            if (numberOfRecords == 0)
            {
                numberOfRecords = SolverStreamExtensions.ReadUShort(fileStream);
            }

            int bytesPerRecord = 24;
            SolverStreamExtensions.SeekTo(fileStream, 2 + numberOfRecords * 2 + bytesPerRecord * recordIndex, SeekOrigin.Begin);

            for (int i = 0; i < 2; i++)
            {
                bearingPressureResults[i * 2] = SolverStreamExtensions.ReadFloat(fileStream);
                bearingPressureResults[i * 2 + 1] = SolverStreamExtensions.ReadFloat(fileStream);
                nodesArray[i * 2] = SolverStreamExtensions.ReadUShort(fileStream);
                nodesArray[i * 2 + 1] = SolverStreamExtensions.ReadUShort(fileStream);

                for (int j = 0; j < 2; j++)
                {
                    bearingPressureResults[i * 2 + j] *= unitConstants[j];
                }
            }

            return true;
        }

        /// <summary>
        /// Each element record holds two halves, top first and bottom second, each of 12 shorts and
        /// 56 floats, 248 bytes. Element n therefore starts at 2 + 496 × n. The floats form four
        /// groups of 14, and all are scaled by the moment-per-length factor except positions 5 and
        /// 12 of each group, which SetMomenInGrid shows as angles.
        /// </summary>
        private bool GetElementMoments(SolverInteropContext localContext, Stream stream, ushort index, out float[] armys, out short[] loadCombIndex, bool isBottom)
        {
            short numberOfArrsize = 12;
            short numberOfValues = 56;

            float intForceUnitMultiplicationFactor = (float)MomentPerLengthConverter.MomentPerLengthConversionFactor(localContext.SolverUnits.MAT_MOM_PER_LENGTH, (MomentPerLengthUnit)localContext.InputUnits.InternalForceIntensityMomentPerLength.UnitCode);

            loadCombIndex = null;
            armys = null;

            SolverStreamExtensions.SeekTo(stream, 2 + (4 * numberOfValues + 2 * numberOfArrsize) * index * 2, SeekOrigin.Begin);

            if (isBottom)
            {
                SolverStreamExtensions.SeekTo(stream, 4 * numberOfValues + 2 * numberOfArrsize, SeekOrigin.Current);
            }

            SolverStreamExtensions.ReadArray(stream, numberOfArrsize, out loadCombIndex);

            SolverStreamExtensions.ReadArray(stream, numberOfValues, out armys);

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    armys[i * 14 + j] *= intForceUnitMultiplicationFactor;
                }

                for (int j = 6; j < 12; j++)
                {
                    armys[i * 14 + j] *= intForceUnitMultiplicationFactor;
                }

                armys[i * 14 + 13] *= intForceUnitMultiplicationFactor;
            }

            return true;
        }

        private bool ReadDisplacementEnvelopeRecord(SolverInteropContext localContext, Stream stream, ushort nodeId0Based, out float[] values, out short[] loadCombinationIndexes)
        {
            // Each node record is 12 bytes, two floats followed by two shorts, after a 2-byte
            // header, so 0-based node 3 starts at 38.
            SolverStreamExtensions.SeekTo(stream, 2L + 6L * nodeId0Based * 2L, SeekOrigin.Begin);

            SolverStreamExtensions.ReadArray(stream, 2, out values);

            SolverStreamExtensions.ReadArray(stream, 2, out loadCombinationIndexes);      //read combination index of the max and the min

            for (int i = 0; i < values.Length; i++)
            {
                values[i] = (float)localContext.LengthConverter.Convert(localContext.SolverUnits.MAT_THICKNESS_UNIT, (LengthUnit)localContext.InputUnits.DisplacementTranslation.UnitCode, values[i]);
            }

            return true;
        }

        /// <summary>
        /// Reads the first or second half of one design record. With fileOffset 0 the post-design
        /// file is read: each half holds 4 node ushorts, 3 status shorts and 9 floats, 50 bytes, so
        /// record n starts at 2 + 100 × n. A positive fileOffset reads the file kind that far past
        /// PostDesign, with 8 nodes, 20 floats and no statuses. With a null stream the method opens
        /// the file itself and disposes it in finally; a stream from the caller is left open.
        /// </summary>
        private bool ReadDesignRecord(SolverInteropContext localContext, Stream callerStream, ushort numberOfRecords, ushort recordIndex, float[] values, ushort[] nodeList, short fileOffset, short designType, short[] statuses)
        {
            bool local = false;
            Stream stream = callerStream;

            short valuesToRead = fileOffset > 0 ? (short)20 : (short)9;
            short nodesToRead = fileOffset > 0 ? (short)8 : (short)4;
            float[] factors = new float[2];

            try
            {
                if (stream == null)
                {
                    local = true;
                    stream = SolverFiles.OpenRead(SolverFileKind.PostDesign + fileOffset);

                    if (stream == null)
                    {
                        return false;
                    }
                }

                factors[0] = (float)ForceConverter.GetForceConversionFactor(localContext.SolverUnits.MAT_FORCE_UNIT, (ForceUnit)localContext.InputUnits.ReactionForce.UnitCode);
                factors[1] = (float)AreaPerLengthConverter.GetAreaPerLengthConversionFactor(localContext.SolverUnits.MAT_AREA_PER_LENGTH, (AreaPerLengthUnit)localContext.InputUnits.ReinforcementAreaPerLength.UnitCode);

                if (numberOfRecords == 0)
                {
                    numberOfRecords = SolverStreamExtensions.ReadUShort(stream);
                }

                SolverStreamExtensions.SeekTo(stream, 2L + (long)(4 * valuesToRead + 2 * nodesToRead + 6 * (fileOffset != 0 ? 0 : 1)) * recordIndex * 2L, SeekOrigin.Begin);

                // designType 0 reads the first half and stops; any other value skips the first
                // half and reads the second.
                for (short i = 0; i < 2; i++)
                {
                    if (designType != 0 && i == 0)
                    {
                        SolverStreamExtensions.SeekTo(stream, 2L * nodesToRead, SeekOrigin.Current);

                        if (fileOffset == 0)
                        {
                            SolverStreamExtensions.SeekTo(stream, 6L, SeekOrigin.Current);
                        }

                        SolverStreamExtensions.SeekTo(stream, 4L * valuesToRead, SeekOrigin.Current);
                    }
                    else
                    {
                        SolverStreamExtensions.ReadArray(stream, nodeList, nodesToRead, 0);

                        if (fileOffset == 0)
                        {
                            SolverStreamExtensions.ReadArray(stream, statuses, 3, 0);
                        }

                        SolverStreamExtensions.ReadArray(stream, values, valuesToRead, 0);

                        if (fileOffset != 0)
                        {
                            // Without statuses, the first four floats of each group of five are
                            // scaled as forces.
                            for (short k = 0; k < 4; k++)
                            {
                                for (short l = 0; l < 4; l++)
                                {
                                    values[k * 5 + l] *= factors[0];
                                }
                            }
                        }
                        else
                        {
                            // With statuses, values come in three groups of three. The first value
                            // of each group stays as read, the second is scaled as a force and the
                            // third as area per length, unless that group's status is 7, in which
                            // case both use the force factor. So values[4] and values[7], shown as
                            // AvgMux and AvgMuy, are forces, and values[5] is group 1's
                            // reinforcement area.
                            for (short k = 0; k < 3; k++)
                            {
                                for (short l = 0; l < 2; l++)
                                {
                                    values[k * 3 + l + 1] *= factors[statuses[k] == 7 ? 0 : l];
                                }
                            }
                        }

                        if (designType == 0)
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                if (local)
                {
                    stream?.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// Adds exactly eight rows per element: an X row and a Y row for the first node, then for
        /// the nodes at nlist[3], nlist[6] and nlist[9]. The entries after each node are 1-based
        /// combination indices for its X and Y rows. A row whose index is 0 carries only its
        /// direction, plus the node for X rows, and only the first row carries the element number.
        /// </summary>
        private void SetMomenInGrid(SolverInteropContext localContext, float[] mvals, short[] nlist, int Ns, List<MomentDemand> surfaceMoments)
        {
            if (nlist[1] > 0)
            {
                surfaceMoments.Add(new MomentDemand
                {
                    Element = Ns,
                    Node = nlist[0],
                    Dir = "X",
                    LdComb = this.GetLoadCombinationName(localContext.Input, nlist[1] - 1),
                    Mxx = mvals[0],
                    Myy = mvals[1],
                    Mxy = mvals[2],
                    Mr1 = mvals[3],
                    Mr2 = mvals[4],
                    Angle = mvals[5],
                    Muxuy = mvals[6],
                });
            }
            else
            {
                surfaceMoments.Add(new MomentDemand
                {
                    Element = Ns,
                    Node = nlist[0],
                    Dir = "X",
                });
            }

            if (nlist[2] > 0)
            {
                surfaceMoments.Add(new MomentDemand
                {
                    Dir = "Y",
                    LdComb = this.GetLoadCombinationName(localContext.Input, nlist[2] - 1),
                    Mxx = mvals[7],
                    Myy = mvals[8],
                    Mxy = mvals[9],
                    Mr1 = mvals[10],
                    Mr2 = mvals[11],
                    Angle = mvals[12],
                    Muxuy = mvals[13],
                });
            }
            else
            {
                surfaceMoments.Add(new MomentDemand
                {
                    Dir = "Y",
                });
            }

            // i=0, i=1, i=2
            for (int i = 0; i < 3; i++)
            {
                // Values come in groups of 14 per node: node i + 1 takes its X values from 14 + 14
                // × i and its Y values seven further on, so the last node's X values start at 42.
                if (nlist[i * 3 + 4] > 0)
                {
                    surfaceMoments.Add(new MomentDemand
                    {
                        Node = nlist[i * 3 + 3],
                        Dir = "X",
                        LdComb = this.GetLoadCombinationName(localContext.Input, nlist[i * 3 + 4] - 1),
                        Mxx = mvals[i * 14 + 14],
                        Myy = mvals[i * 14 + 15],
                        Mxy = mvals[i * 14 + 16],
                        Mr1 = mvals[i * 14 + 17],
                        Mr2 = mvals[i * 14 + 18],
                        Angle = mvals[i * 14 + 19],
                        Muxuy = mvals[i * 14 + 20],
                    });
                }
                else
                {
                    surfaceMoments.Add(new MomentDemand
                    {
                        Node = nlist[i * 3 + 3],
                        Dir = "X",
                    });
                }

                if (nlist[i * 3 + 5] > 0)
                {
                    surfaceMoments.Add(new MomentDemand
                    {
                        Dir = "Y",
                        LdComb = this.GetLoadCombinationName(localContext.Input, nlist[i * 3 + 5] - 1),
                        Mxx = mvals[i * 14 + 21],
                        Myy = mvals[i * 14 + 22],
                        Mxy = mvals[i * 14 + 23],
                        Mr1 = mvals[i * 14 + 24],
                        Mr2 = mvals[i * 14 + 25],
                        Angle = mvals[i * 14 + 26],
                        Muxuy = mvals[i * 14 + 27],
                    });
                }
                else
                {
                    surfaceMoments.Add(new MomentDemand
                    {
                        Dir = "Y",
                    });
                }
            }
        }

        /// <summary>
        /// Maps each status to a display value: 7 becomes Failed, 8 ExceedsMaximum, 6 Minimum and
        /// anything else Normal, and only the last two carry the reinforcement value at 3 × i + 2.
        /// The row uses groups 1 and 2 for Asxx and Asyy. nodes holds left node, left combination,
        /// right node and right combination, and a 1-based combination of 0 shows as a hyphen.
        /// </summary>
        private void AddDesignMoments(SolverInteropContext localContext, float[] values, ushort[] nodes, short[] statuses, int element, List<ElementMoments> table)
        {
            var steel = new StatusValue[3];

            for (int i = 0; i < 3; i++)
            {
                if (statuses[i] == 7)
                {
                    steel[i] = new StatusValue { Status = DesignStatus.Failed };
                }
                else if (statuses[i] == 8)
                {
                    steel[i] = new StatusValue { Status = DesignStatus.ExceedsMaximum };
                }
                else if (statuses[i] == 6)
                {
                    steel[i] = new StatusValue { Status = DesignStatus.Minimum, Value = values[3 * i + 2] };
                }
                else
                {
                    steel[i] = new StatusValue { Status = DesignStatus.Normal, Value = values[3 * i + 2] };
                }
            }

            table.Add(new ElementMoments
            {
                Elem = element,
                LeftNode = nodes[0],
                LeftLdComb = nodes[1] != 0 ? this.GetLoadCombinationName(localContext.Input, nodes[1] - 1) : Strings.StringHyphen,
                AvgMux = values[4],
                Asxx = steel[1],
                RightNode = nodes[2],
                RightLdComb = nodes[3] != 0 ? this.GetLoadCombinationName(localContext.Input, nodes[3] - 1) : Strings.StringHyphen,
                AvgMuy = values[7],
                Asyy = steel[2]
            });
        }

        #endregion

        private enum SolverStage
        {
            Stage0 = 0,
            Stage1 = 1,
            Stage2 = 2,
            Stage3 = 3,
            Stage4 = 4,
            Stage5 = 5,
            Stage6 = 6,
            Stage7 = 7,
            Stage8 = 8,
            Stage9 = 9,
        }

        #endregion  💩  💩  💩 

    }
}
