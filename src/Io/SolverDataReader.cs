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
            _solverFilesProvider = solverFilesProvider ??
                                   throw new ArgumentNullException("solverFilesProvider");
        }

        /// <summary>
        /// Returns null when the model file is missing or cannot be opened; otherwise reads it
        /// front to back in a fixed order.
        /// </summary>
        public SolverInfo ReadModel()
        {
            using (Stream stream = _solverFilesProvider.OpenRead(SolverFileKind.Model))
            {
                if (stream == null)
                {
                    return null;
                }

                // The eleven header values are read in the order the solver writes them; the
                // initializer runs top to bottom, so reordering these lines changes which value
                // lands in which field.
                var info = new SolverInfo
                {
                    JointCount = (ushort)StreamExtensions2.ReadShort(stream),
                    npatn = (ushort)StreamExtensions2.ReadShort(stream),
                    iself = (ushort)StreamExtensions2.ReadShort(stream),
                    intss = (ushort)StreamExtensions2.ReadShort(stream),
                    icode = (ushort)StreamExtensions2.ReadShort(stream),
                    EquationCount = StreamExtensions2.ReadShort(stream),
                    nblok = StreamExtensions2.ReadShort(stream),
                    navst = StreamExtensions2.ReadShort(stream),
                    ReleaseCount = StreamExtensions2.ReadShort(stream),
                    iserk = StreamExtensions2.ReadShort(stream),
                    idesk = (ushort)StreamExtensions2.ReadShort(stream)
                };

                // These four arrays keep the sizes SolverInfo gives them, unlike the per-pattern
                // and per-joint arrays below, which are sized from the header.
                StreamExtensions2.ReadArray(stream, info.nelem, info.nelem.Length, 0);
                StreamExtensions2.ReadArray(stream, info.kelem, info.kelem.Length, 0);
                StreamExtensions2.ReadArray(stream, info.InfluenceCounts, info.InfluenceCounts.Length, 0);
                StreamExtensions2.ReadArray(stream, info.InfluenceRowCounts, info.InfluenceRowCounts.Length, 0);

                int patternCount = info.npatn;
                info.izave = new short[patternCount];
                info.lvpat = new short[patternCount];
                // Two entries per load pattern, so 5 patterns read 10 values.
                info.PatternIndices = new short[patternCount * 2];
                info.kstep = new short[patternCount];

                StreamExtensions2.ReadArray(stream, info.izave, info.izave.Length, 0);
                StreamExtensions2.ReadArray(stream, info.lvpat, info.lvpat.Length, 0);
                StreamExtensions2.ReadArray(stream, info.PatternIndices, info.PatternIndices.Length, 0);
                StreamExtensions2.ReadArray(stream, info.kstep, info.kstep.Length, 0);

                // One id array per axis, each with one entry per joint, read axis 0 to 2 in
                // sequence.
                for (int axis = 0; axis < 3; axis++)
                {
                    info.IdArrays[axis] = new short[info.JointCount];
                    StreamExtensions2.ReadArray(stream, info.IdArrays[axis], info.IdArrays[axis].Length, 0);
                }

                // Sized by the nblok header value and read last.
                info.IdOffsets = new short[info.nblok];
                StreamExtensions2.ReadArray(stream, info.IdOffsets, info.IdOffsets.Length, 0);

                return info;
            }
        }
    }
}
