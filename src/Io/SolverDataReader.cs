/*
 * Builds a SolverInfo from the model stream by reading a fixed run of header values and then
 * arrays sized from them, so each read depends on every read before it. The provider supplies the
 * stream and the using block disposes it. A null stream, which using tolerates, gives null instead
 * of a model.
 */
using System;
using System.IO;
using Model;

namespace Io
{
    [System.CLSCompliant(false)]
    internal sealed class SolverDataReader
    {
        private readonly ISolverFileProvider _solverFilesProvider;

        public SolverDataReader(ISolverFileProvider solverFilesProvider)
        {
            // A null provider fails here rather than on the first ReadModel call.
            _solverFilesProvider = solverFilesProvider ??
                                   throw new ArgumentNullException("solverFilesProvider");
        }

        public SolverInfo ReadModel()
        {
            using (Stream stream = _solverFilesProvider.OpenRead(SolverFileKind.Model))
            {
                if (stream == null)
                {
                    return null;
                }

                // Object-initializer assignments run in written order, which fixes the order of
                // the eleven header reads; reordering them would misread the stream. The ushort
                // casts reinterpret negative 16-bit values, so -1 becomes 65535.
                var info = new SolverInfo
                {
                    JointCount = (ushort)SolverStreamExtensions.ReadShort(stream),
                    npatn = (ushort)SolverStreamExtensions.ReadShort(stream),
                    iself = (ushort)SolverStreamExtensions.ReadShort(stream),
                    intss = (ushort)SolverStreamExtensions.ReadShort(stream),
                    icode = (ushort)SolverStreamExtensions.ReadShort(stream),
                    EquationCount = SolverStreamExtensions.ReadShort(stream),
                    nblok = SolverStreamExtensions.ReadShort(stream),
                    navst = SolverStreamExtensions.ReadShort(stream),
                    ReleaseCount = SolverStreamExtensions.ReadShort(stream),
                    iserk = SolverStreamExtensions.ReadShort(stream),
                    idesk = (ushort)SolverStreamExtensions.ReadShort(stream)
                };

                // These four arrays are not allocated here. Each is filled to the length info
                // already gives it, so those lengths must match what the file holds.
                SolverStreamExtensions.ReadArray(stream, info.nelem, info.nelem.Length, 0);
                SolverStreamExtensions.ReadArray(stream, info.kelem, info.kelem.Length, 0);
                SolverStreamExtensions.ReadArray(stream, info.InfluenceCounts, info.InfluenceCounts.Length, 0);
                SolverStreamExtensions.ReadArray(stream, info.InfluenceRowCounts, info.InfluenceRowCounts.Length, 0);

                int patternCount = info.npatn;
                info.izave = new short[patternCount];
                info.lvpat = new short[patternCount];
                // There are two entries per pattern, so npatn 3 gives six values.
                info.PatternIndices = new short[patternCount * 2];
                info.kstep = new short[patternCount];

                SolverStreamExtensions.ReadArray(stream, info.izave, info.izave.Length, 0);
                SolverStreamExtensions.ReadArray(stream, info.lvpat, info.lvpat.Length, 0);
                SolverStreamExtensions.ReadArray(stream, info.PatternIndices, info.PatternIndices.Length, 0);
                SolverStreamExtensions.ReadArray(stream, info.kstep, info.kstep.Length, 0);

                // Three arrays of one entry per joint are read in turn, so JointCount 10 consumes
                // 30 values.
                for (int axis = 0; axis < 3; axis++)
                {
                    info.IdArrays[axis] = new short[info.JointCount];
                    SolverStreamExtensions.ReadArray(stream, info.IdArrays[axis], info.IdArrays[axis].Length, 0);
                }

                // The size comes from the signed nblok value; a negative count makes this
                // allocation throw OverflowException.
                info.IdOffsets = new short[info.nblok];
                SolverStreamExtensions.ReadArray(stream, info.IdOffsets, info.IdOffsets.Length, 0);

                return info;
            }
        }
    }
}
