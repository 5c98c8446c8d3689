/*
 * Builds and reads a binary contour file that stores, for each result quantity, four corner floats
 * per element. Create reads a chain of solver output files and averages per-joint values over the
 * elements that share each joint. It maps those values back onto element corners through the
 * stored corner joint ids and seeks to fixed record offsets in an output prefilled with zeros.
 * LoadContour turns a result, combination and kind into a record index, and ReadContour loads that
 * record into a ResultGrid. The file is a 4-byte header followed by records of 16 × elementCount +
 * 8 bytes, each ending in a maximum and a minimum. Create's readings, ranges, values and jointIds
 * buffers are shared by every stage, including WriteElementAndJointResults, so the order of the
 * stages decides what they hold.
 */
using System;
using System.IO;
using System.Linq;
using ContourDrawing;
using Io;
using Model;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours
{
    /// <summary>
    /// Holds only the file provider; every working buffer is created inside Create, so an instance
    /// carries no data from one call to the next.
    /// </summary>
    public sealed class ResultContourFileInterop
    {
        /// <summary>
        /// Source of every solver stream opened here and of the contour output; in Create and
        /// WriteElementAndJointResults each opened input goes back through Close in a finally
        /// block.
        /// </summary>
        private readonly ISolverFileProvider files;
        public ResultContourFileInterop(ISolverFileProvider solverFiles)
        {
            files = solverFiles;
        }
        /// <summary>
        /// Converts a result number inside a group into an absolute record index, plus a second
        /// record index that tells ReadContour how to fill the upper half of each element's Prop.
        /// Kind 0 addresses records directly. Kind 1 adds the base of a service combination's
        /// two-record block, and kind 2 adds the base of a strength combination's six-record block,
        /// which follows all service blocks.
        /// </summary>
        public ResultGrid LoadContour(MainStorageModel model, short result, short combination, short kind)
        {
            ResultGrid grid = new ResultGrid();

            // For kind 0 results up to 11, secondRecord becomes -1, so only Prop[0..3] is filled.
            // For larger kind 0 results and for kinds other than 0, 1 and 2, secondRecord equals
            // result, so ReadContour copies the four values into Prop[4..7].
            short secondRecord = result;
            if (result <= 11 && kind == 0)
            {
                secondRecord = -1;
            }
            else if (kind == 1)
            {
                // Example: combination 1 with result 1 gives secondRecord 16 and record 17, the
                // soil pressure record Create writes for service combination 1; result 0 lands on
                // 16 itself, the displacement record, so record equals secondRecord.
                secondRecord = (short) (combination * 2 + 14);
                result += secondRecord;
            }
            else if (kind == 2)
            {
                // Strength blocks start after two records per service combination, counted here
                // from the model. Example: 3 service combinations and combination 2 give a base of
                // 3 × 2 + 14 + 12 = 32; results 0 to 5 then pick the displacement and the five
                // averaged force components.
                secondRecord = (short) (SolverStreamExtensions.CountLoadCombinations(model, CombinationType.Service) * 2 + 14 + combination * 6);
                result += secondRecord;
            }
            // A missing contour file returns the fresh grid unread, so Valid keeps whatever a new
            // ResultGrid starts with.
            Stream stream = files.OpenRead(SolverFileKind.Contours);
            if (stream == null) return grid;
            using (stream)
            {
                // The stream is disposed by this using block rather than through the provider's
                // Close.
                grid.Valid = ReadContour(stream, grid, result, secondRecord);
            }
            return grid;
        }

        /// <summary>
        /// Writes the whole contour file in stages, each reading one solver file into fixed record
        /// slots, and returns whether an output stream existed, even when later inputs were
        /// missing. Record map with N0 service and N1 strength combinations: 0-3 and 6-9 design
        /// values, 4-5 averaged element-force joint values, 10-11 element results, 12-13 spring
        /// reactions, 14 + 2c displacement and 15 + 2c soil pressure for service combination c,
        /// then 14 + 2·N0 + 6c displacement plus five averaged force records for strength
        /// combination c.
        /// </summary>
        public bool Create(SolverInfo info, ComboNumberHolder combos)
        {
            // For each corner 0-3, the 1-based joint id of every element, or 0 when the corner has
            // no joint. It is filled from element forces, refreshed from combination forces, and
            // used to map joint values back onto element corners.
            ushort[][] elementJoints = new ushort[4][];
            Stream input = null;
            Stream output = null;
            long size;
            // ranges[r][0] holds a maximum and ranges[r][1] a minimum. Each stage writes this pair
            // into its record's 8-byte tail, which ReadContour later reads as contour_value[2] and
            // [3].
            float[][] ranges = ArrayFactory.CreateGrid<float>(8, 2);
            // readings[component][page][entry] accumulates a sum and a count per joint. Joint
            // indexes are split into pages of 65535, and each component has five page slots.
            Reading[][][] readings = ArrayFactory.CreateCube<Reading>(8, 5, -1);
            ushort[] jointIds = new ushort[16];
            int resultCount;
            short elementCount = 0, index;
            // Takes the element count from whichever of the two element groups has kelem other
            // than 1; when both qualify, the second wins. This count sizes the output, while later
            // loops use the count from each input file's header.
            for (index = 0; index < 2; index++) if (info.kelem[index] != 1) elementCount = (short) info.nelem[index];
            for (index = 0; index < 8; index++)
            {
                for (short slot = 0; slot < 5; slot++)
                    readings[index][slot] = null;
                ranges[index][0] = ranges[index][1] = 0;
            }
            // Example: 70000 joints give page 1 and entry 4465, so every component gets one full
            // page of 65535 readings and a second page of 4465; 65535 joints give page 1 and entry
            // 0, so there is no partial page.
            int page = info.JointCount / 65535;
            int entry = info.JointCount % 65535;
            float[] values = new float[40];
            for (index = 0; index < 8; index++)
            {
                for (short slot = 0; slot < page; slot++) readings[index][slot] = new Reading[65535];
                if (entry > 0) readings[index][page] = new Reading[entry];
            }
            for (index = 0; index < 4; index++) elementJoints[index] = new ushort[elementCount];
            // True while output is an in-memory stream that the outer finally copies into the
            // contours file. On the fallback path the file is written directly and no copy is
            // made.
            bool buffered = true;
            try
            {
                // Fourteen fixed records plus two per service and six per strength combination.
                // Each record holds four floats per element plus a max/min pair, so size equals
                // the 4-byte header plus resultCount × recordSize. Example: 100 elements with 2
                // service and 1 strength combination give 24 records of 1608 bytes and a size of
                // 38596.
                resultCount = 14 + 2 * combos.ComboNumber[0] + 6 * combos.ComboNumber[1];
                size = 4 + resultCount * 4L * 4 * (uint) elementCount;
                size += resultCount * 2L * 4;
                long recordSize = 16L * (uint) elementCount + 8;
                try
                {
                    // The capacity adds a little headroom over the computed size. If creating the
                    // stream throws, the contours file is opened for writing instead, and a null
                    // stream ends Create with false.
                    output = new MemoryStream((int) size + 2 + 2 + 100);
                }
                catch (Exception)
                {
                    buffered = false;
                    output = files.OpenWrite(SolverFileKind.Contours, true);
                    if (output == null) return false;
                }
                // Header: the element count as a ushort, then the record count as a short;
                // ReadContour reads both back as ushorts.
                SolverStreamExtensions.WriteUShort(output, (ushort) elementCount);
                SolverStreamExtensions.WriteShort(output, (short) resultCount);
                byte[] zeros = new byte[16000];
                // Zero bytes are written in chunks of at most 16000, so every record offset exists
                // before the random seeks below, and any record a stage skips reads back as zeros.
                for (; size > 4; size -= 16000)
                {
                    short chunk = (short) size;
                    output.Write(zeros, 0, size <= 16000 ? chunk : 16000);
                }

                // Each later element stage runs only if the file before it opened. The flag is
                // cleared before each open, so one missing file stops the rest of this chain.
                bool elementsRead = false;
                try
                {
                    input = files.OpenRead(SolverFileKind.ElementForces);
                    if (input != null)
                    {
                        elementsRead = true;
                        // The element count from the element-forces header replaces the one used
                        // to size the output, and the loops below index elementJoints with it.
                        elementCount = (short) SolverStreamExtensions.ReadUShort(input);
                        for (index = 0; index < elementCount; index++)
                        {
                            // Each element is stored as two halves of eight ushorts and twenty
                            // floats. Only the even ushorts are joint ids, and each of the eight
                            // slots owns five floats, of which the fourth, values[5 * slot + 3],
                            // is accumulated.
                            SolverStreamExtensions.ReadArray(input, jointIds, 8, 0);
                            SolverStreamExtensions.ReadArray(input, values, 20, 0);
                            SolverStreamExtensions.ReadArray(input, jointIds, 8, 8);
                            SolverStreamExtensions.ReadArray(input, values, 20, 20);
                            for (short slot = 0; slot < 8; slot++)
                            {
                                // Slots 0-3 and 4-7 both map to corners 0-3, so a nonzero id in
                                // the second half replaces the corner id taken from the first
                                // half.
                                if (jointIds[slot * 2] > 0)
                                    elementJoints[slot % 4][index] = jointIds[slot * 2];
                                // Joint ids are 1-based in the file; a zero id marks an empty
                                // corner and is not counted.
                                if (jointIds[slot * 2] == 0) continue;
                                // After conversion to a 0-based index, slots 0-3 add into
                                // component 4 and slots 4-7 into component 5. Example: id 70001
                                // becomes index 70000, page 1, entry 4465.
                                jointIds[slot * 2]--;
                                page = jointIds[slot * 2] / 65535;
                                entry = jointIds[slot * 2] % 65535;
                                readings[4 + slot / 4][page][entry].count++;
                                readings[4 + slot / 4][page][entry].value += values[5 * slot + 3];
                            }
                        }
                    }
                }
                finally
                {
                    // Close runs even if reading throws, and the same input variable is then
                    // reused for the next file.
                    files.Close(input);
                }

                if (elementsRead)
                {
                    // Only components 4 and 5 were filled above. started seeds the range from the
                    // first joint that has data, so the range spans only used joints; with none,
                    // both ends stay 0.
                    for (short slot = 4; slot <= 5; slot++)
                    {
                        bool started = false;
                        for (index = 0; index < info.JointCount; index++)
                        {
                            page = index / 65535;
                            entry = index % 65535;
                            // Averages the summed corner values over the elements sharing the
                            // joint. A joint with count zero keeps value 0 and stays out of the
                            // range.
                            if (readings[slot][page][entry].count == 0) continue;
                            readings[slot][page][entry].value /= readings[slot][page][entry].count;
                            if (!started || ranges[slot][0] < readings[slot][page][entry].value)
                                ranges[slot][0] = readings[slot][page][entry].value;
                            if (!started || ranges[slot][1] > readings[slot][page][entry].value)
                                ranges[slot][1] = readings[slot][page][entry].value;
                            started = true;
                        }
                    }

                    // For each corner, the eight four-float groups in values are cleared at that
                    // corner's position, then groups 4 and 5 take the joint's averaged components.
                    // values[16..19] and values[20..23] thus hold the corner values for records 4
                    // and 5; for example, corner 2 lands in values[18] and values[22].
                    for (index = 0; index < elementCount; index++)
                    {
                        for (short slot = 0; slot < 4; slot++)
                        {
                            int item;
                            for (item = 0; item < 8; item++)
                                values[slot + item * 4] = 0;
                            if (elementJoints[slot][index] != 0)
                            {
                                item = elementJoints[slot][index] - 1;
                                page = item / 65535;
                                entry = item % 65535;
                                for (item = 4; item < 6; item++)
                                    values[slot + item * 4] = readings[item][page][entry].value;
                            }
                        }

                        for (short slot = 4; slot < 6; slot++)
                        {
                            // Record r starts at 4 + r × recordSize, and an element's four corner
                            // floats sit 16 × index bytes into it.
                            long position = 4 + slot * recordSize + 4L * (uint) index * 4;
                            SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                            SolverStreamExtensions.WriteArray(output, values, 4, slot * 4);
                        }
                    }

                    for (index = 4; index < 6; index++)
                    {
                        // The range pair occupies the last 8 bytes of a record, just before the
                        // next record starts.
                        long position = 4 + (index + 1) * recordSize - 8;
                        SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                        SolverStreamExtensions.WriteArray(output, ranges[index], 2, 0);
                    }

                    elementsRead = false;
                    try
                    {
                        // The design file is read twice: this pass fills records 0-3 and the
                        // second pass below fills records 6-9.
                        input = files.OpenRead(SolverFileKind.Design);
                        if (input != null)
                        {
                            elementsRead = true;
                            elementCount = (short) SolverStreamExtensions.ReadUShort(input);
                            for (index = 0; index < elementCount; index++)
                            {
                                for (short slot = 0; slot < 2; slot++)
                                {
                                    // Each element has two 50-byte blocks, each a 14-byte prefix
                                    // followed by nine floats; the prefix is skipped here.
                                    SolverStreamExtensions.SeekTo(input, 14, SeekOrigin.Current);
                                    SolverStreamExtensions.ReadArray(input, values, 9, 0);
                                    for (short pair = 1; pair < 3; pair++)
                                        values[10 + (pair - 1) * 2 + slot] = values[1 + pair * 3];
                                    values[14 + slot] = values[1];
                                }

                                for (short slot = 0; slot < 4; slot++)
                                {
                                    long position = 4 + slot * recordSize + 4L * (uint) index * 4;
                                    SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                                    // The same value is copied to all four corners, so these
                                    // records are uniform across each element.
                                    for (short copy = 0; copy < 4; copy++)
                                        values[20 + copy] = values[10 + slot];
                                    SolverStreamExtensions.WriteArray(output, values, 4, 20);
                                    // index == 0 seeds the pair from the first element, so the
                                    // range covers only design values and not the zeros left in
                                    // ranges 0-3.
                                    if (index == 0 || ranges[slot][0] < values[10 + slot])
                                        ranges[slot][0] = values[10 + slot];
                                    if (index == 0 || ranges[slot][1] > values[10 + slot])
                                        ranges[slot][1] = values[10 + slot];
                                }
                            }
                        }
                    }
                    finally
                    {
                        files.Close(input);
                    }
                }

                // Runs only if the design file opened in the first pass. It stores the ranges for
                // records 0-3, then reopens the design file for the second pass.
                if (elementsRead)
                {
                    for (index = 0; index < 4; index++)
                    {
                        long position = 4 + (index + 1) * recordSize - 8;
                        SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                        SolverStreamExtensions.WriteArray(output, ranges[index], 2, 0);
                    }

                    elementsRead = false;
                    try
                    {
                        input = files.OpenRead(SolverFileKind.Design);
                        if (input != null)
                        {
                            elementsRead = true;
                            elementCount = (short) SolverStreamExtensions.ReadUShort(input);
                            for (index = 0; index < 4; index++)
                            {
                                // Sentinels of ±1e30 let any real value replace them; a pair still
                                // at both sentinels afterwards is reset to 0,0 below.
                                ranges[index][0] = -1e30f;
                                ranges[index][1] = 1e30f;
                            }

                            for (index = 0; index < elementCount; index++)
                            {
                                for (short slot = 0; slot < 2; slot++)
                                {
                                    short[] codes = new short[3];
                                    // Here the 14-byte prefix is split: 8 bytes are skipped, then
                                    // three shorts are read, whose entries 1 and 2 are codes for
                                    // the two values taken. The block length stays 50 bytes.
                                    SolverStreamExtensions.SeekTo(input, 8, SeekOrigin.Current);
                                    SolverStreamExtensions.ReadArray(input, codes, 3, 0);
                                    SolverStreamExtensions.ReadArray(input, values, 9, 0);
                                    for (short pair = 1; pair < 3; pair++)
                                    {
                                        // Codes 7 and 8 turn the value into -999, which is still
                                        // written but kept out of the range. Otherwise values[5]
                                        // and values[8] are used, one float after the ones records
                                        // 0-3 take.
                                        if (codes[pair] != 7 && codes[pair] != 8)
                                            values[10 + (pair - 1) * 2 + slot] = values[2 + pair * 3];
                                        else
                                            values[10 + (pair - 1) * 2 + slot] = -999;
                                    }
                                }

                                for (short slot = 0; slot < 4; slot++)
                                {
                                    // slot + 6 places these four records after element-force
                                    // records 4 and 5.
                                    long position = 4 + (slot + 6) * recordSize + 4L * (uint) index * 4;
                                    SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                                    for (short copy = 0; copy < 4; copy++)
                                        values[20 + copy] = values[10 + slot];
                                    SolverStreamExtensions.WriteArray(output, values, 4, 20);
                                    if (values[10 + slot] != -999 && ranges[slot][0] < values[10 + slot])
                                        ranges[slot][0] = values[10 + slot];
                                    if (values[10 + slot] != -999 && ranges[slot][1] > values[10 + slot])
                                        ranges[slot][1] = values[10 + slot];
                                }
                            }
                        }
                    }
                    finally
                    {
                        files.Close(input);
                    }
                }

                if (elementsRead)
                {
                    for (index = 0; index < 4; index++)
                    {
                        // Both sentinels surviving means every element had -999 for that record,
                        // or no elements existed.
                        if (ranges[index][0] == -1e30f && ranges[index][1] == 1e30f)
                        {
                            ranges[index][0] = 0;
                            ranges[index][1] = 0;
                        }
                    }

                    for (index = 0; index < 4; index++)
                    {
                        long position = 4 + (index + 1 + 6) * recordSize - 8;
                        SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                        SolverStreamExtensions.WriteArray(output, ranges[index], 2, 0);
                    }

                    // Element results and spring reactions are written here only when the
                    // element-force and design chain completed; otherwise the soil pressure stage
                    // may write them later.
                    WriteElementAndJointResults(info, elementJoints, output, ranges, readings, jointIds, elementCount, values, recordSize);
                }

                // Service combinations: each owns two records starting at 14 + 2c, displacement
                // first and soil pressure second.
                if (combos.ComboNumber[0] != 0)
                {
                    try
                    {
                        input = files.OpenRead(SolverFileKind.Displacements);
                        // A missing displacement file ends Create early, but the outer finally
                        // still copies the buffered output into the contours file.
                        if (input == null) return output != null;
                        for (short combo = 0; combo < combos.ComboNumber[0]; combo++)
                        {
                            // The displacement file starts with 2 bytes and then a table of 4-byte
                            // offsets, service combinations first and strength ones after. An
                            // offset of 0 means no data, and that combination's records stay zero.
                            SolverStreamExtensions.SeekTo(input, 2 + combo * 4, SeekOrigin.Begin);
                            long offset = SolverStreamExtensions.ReadInt(input);
                            if (offset != 0)
                            {
                                SolverStreamExtensions.SeekTo(input, offset, SeekOrigin.Begin);
                                for (index = 0; index < info.JointCount; index++)
                                {
                                    // Each joint has three floats, and only the first is kept. It
                                    // overwrites readings[0] directly without counts, because the
                                    // file gives one value per joint rather than one per element
                                    // corner.
                                    SolverStreamExtensions.ReadArray(input, values, 3, 0);
                                    page = index / 65535;
                                    entry = index % 65535;
                                    readings[0][page][entry].value = values[0];
                                }

                                for (index = 0; index < info.JointCount; index++)
                                {
                                    page = index / 65535;
                                    entry = index % 65535;
                                    // The range spans every joint, used or not, and is seeded by
                                    // joint 0.
                                    if (index == 0 || ranges[0][0] < readings[0][page][entry].value)
                                        ranges[0][0] = readings[0][page][entry].value;
                                    if (index == 0 || ranges[0][1] > readings[0][page][entry].value)
                                        ranges[0][1] = readings[0][page][entry].value;
                                }

                                Array.Clear(values, 0, 40);
                                for (index = 0; index < elementCount; index++)
                                {
                                    for (short slot = 0; slot < 4; slot++)
                                    {
                                        values[slot] = 0;
                                        if (elementJoints[slot][index] != 0)
                                        {
                                            int joint = elementJoints[slot][index] - 1;
                                            page = joint / 65535;
                                            entry = joint % 65535;
                                            values[slot] = readings[0][page][entry].value;
                                        }
                                    }

                                    // Record 2c + 14; for combination 1 and 100 elements this
                                    // starts at byte 4 + 16 × 1608, with each element at 16 ×
                                    // index beyond that.
                                    offset = 4 + (2 * combo + 10 + 4) * recordSize + 4L * (uint) index * 4;
                                    SolverStreamExtensions.SeekTo(output, offset, SeekOrigin.Begin);
                                    SolverStreamExtensions.WriteArray(output, values, 4, 0);
                                }

                                // 1 + 2c + 14 records in, minus 8 bytes, is the tail of record 2c
                                // + 14.
                                offset = 4 + (1 + 2 * combo + 10 + 4) * recordSize - 8;
                                SolverStreamExtensions.SeekTo(output, offset, SeekOrigin.Begin);
                                SolverStreamExtensions.WriteArray(output, ranges[0], 2, 0);
                            }
                        }
                    }
                    finally
                    {
                        files.Close(input);
                    }

                    // Decides below whether element results and spring reactions still need to be
                    // written.
                    bool pressuresRead = false;
                    try
                    {
                        input = files.OpenRead(SolverFileKind.SoilPressures);
                        if (input != null)
                        {
                            pressuresRead = true;
                            long offset = 0;
                            SolverStreamExtensions.SeekTo(input, offset, SeekOrigin.Begin);
                            // The soil pressure file begins with a short table length and that
                            // many 4-byte offsets, followed by the count and the 1-based ids of
                            // the elements that have pressures.
                            short headerCount = SolverStreamExtensions.ReadShort(input);
                            offset = 2 + headerCount * 4L;
                            SolverStreamExtensions.SeekTo(input, offset, SeekOrigin.Begin);
                            short count = (short) SolverStreamExtensions.ReadUShort(input);
                            ushort[] elementIds = new ushort[count];
                            if (count > 0)
                                SolverStreamExtensions.ReadArray(input, elementIds, count, 0);
                            for (short combo = 0; combo < combos.ComboNumber[0]; combo++)
                            {
                                Array.Clear(values, 0, 40);
                                Array.Clear(jointIds, 0, 16);
                                // A fresh zeroed array for each combination, so elements missing
                                // from the id list keep zero pressures.
                                float[] pressures = new float[4 * elementCount];
                                ranges[1][0] = -1e30f;
                                ranges[1][1] = 1e30f;
                                // The combination's offset comes from the table; a zero or
                                // negative offset leaves all pressures zero and the range reset to
                                // 0,0.
                                offset = 2 + (uint) combo * 4L;
                                SolverStreamExtensions.SeekTo(input, offset, SeekOrigin.Begin);
                                offset = SolverStreamExtensions.ReadInt(input);
                                if (offset > 0)
                                {
                                    SolverStreamExtensions.SeekTo(input, offset, SeekOrigin.Begin);
                                    for (index = 0; index < count; index++)
                                    {
                                        // Each corner entry is a ushort joint id followed by two
                                        // floats; the second float is stored at the element's
                                        // corner. Example: element id 3, corner 2 goes to
                                        // pressures[10].
                                        Array.Clear(values, 0, 8);
                                        for (short slot = 0; slot < 4; slot++)
                                        {
                                            jointIds[slot] = SolverStreamExtensions.ReadUShort(input);
                                            SolverStreamExtensions.ReadArray(input, values, 2, slot * 2);
                                            pressures[(elementIds[index] - 1) * 4 + slot] = values[slot * 2 + 1];
                                            if (values[slot * 2 + 1] > ranges[1][0])
                                                ranges[1][0] = values[slot * 2 + 1];
                                            if (values[slot * 2 + 1] < ranges[1][1])
                                                ranges[1][1] = values[slot * 2 + 1];
                                        }
                                    }
                                }

                                if (ranges[1][0] == -1e30f && ranges[1][1] == 1e30f)
                                {
                                    ranges[1][0] = 0;
                                    ranges[1][1] = 0;
                                }

                                for (index = 0; index < elementCount; index++)
                                {
                                    for (short slot = 1; slot < 2; slot++)
                                    {
                                        // The loop runs only for slot 1, so pressures land in
                                        // record 2c + 15, right after the combination's
                                        // displacement record.
                                        offset = 4 + (slot + 2 * combo + 10 + 4) * recordSize + 4L * (uint) index * 4;
                                        SolverStreamExtensions.SeekTo(output, offset, SeekOrigin.Begin);
                                        SolverStreamExtensions.WriteArray(output, pressures, 4, index * 4);
                                    }
                                }

                                for (index = 1; index < 2; index++)
                                {
                                    offset = 4 + (index + 1 + 2 * combo + 10 + 4) * recordSize - 8;
                                    SolverStreamExtensions.SeekTo(output, offset, SeekOrigin.Begin);
                                    SolverStreamExtensions.WriteArray(output, ranges[index], 2, 0);
                                }
                            }
                        }
                    }
                    finally
                    {
                        files.Close(input);
                    }

                    // If the element chain stopped early, element results and spring reactions are
                    // written here instead. When the chain completed they were already written, so
                    // they are written at most once.
                    if (!elementsRead && pressuresRead)
                        WriteElementAndJointResults(info, elementJoints, output, ranges, readings, jointIds, elementCount, values, recordSize);
                }

                try
                {
                    // Strength combinations: their offsets in the combination-forces table follow
                    // the N0 service entries, and each combination owns six records starting at 14
                    // + 2·N0 + 6c.
                    input = files.OpenRead(SolverFileKind.CombinationForces);
                    if (input == null) return output != null;
                    for (short combo = 0; combo < combos.ComboNumber[1]; combo++)
                    {
                        long offset = 2 + (combo + combos.ComboNumber[0]) * 4L;
                        SolverStreamExtensions.SeekTo(input, offset, SeekOrigin.Begin);
                        offset = SolverStreamExtensions.ReadInt(input);
                        if (offset != 0)
                        {
                            SolverStreamExtensions.SeekTo(input, offset, SeekOrigin.Begin);
                            page = info.JointCount / 65535;
                            entry = info.JointCount % 65535;
                            // Sums and counts from the previous combination must be cleared,
                            // because joint values accumulate across every element that shares a
                            // joint.
                            for (index = 0; index < 5; index++)
                            {
                                for (short slot = 0; slot < page; slot++)
                                    Array.Clear(readings[index][slot], 0, 65535);
                                if (entry > 0) Array.Clear(readings[index][page], 0, entry);
                            }
                            for (index = 0; index < elementCount; index++)
                            {
                                for (short slot = 0; slot < 4; slot++)
                                {
                                    // Each corner holds a ushort joint id and six floats stored
                                    // from values[6 * slot]; the first five floats are averaged as
                                    // components 0-4.
                                    jointIds[slot] = SolverStreamExtensions.ReadUShort(input);
                                    SolverStreamExtensions.ReadArray(input, values, 6, slot * 6);
                                }
                                for (short slot = 0; slot < 4; slot++)
                                {
                                    if (jointIds[slot] != 0)
                                    {
                                        // Corner joint ids are refreshed from this file, replacing
                                        // those taken from element forces for all later stages.
                                        elementJoints[slot][index] = jointIds[slot];
                                        jointIds[slot]--;
                                        page = jointIds[slot] / 65535;
                                        entry = jointIds[slot] % 65535;
                                        for (short component = 0; component < 5; component++)
                                        {
                                            readings[component][page][entry].count++;
                                            readings[component][page][entry].value += values[component + slot * 6];
                                        }
                                    }
                                }
                            }
                            // Ranges start at 0,0 and are replaced at index == 0 only when joint 0
                            // has data; if joint 0 has none, every range also includes zero.
                            for (index = 0; index < 5; index++)
                                Array.Clear(ranges[index], 0, 2);
                            for (index = 0; index < info.JointCount; index++)
                            {
                                page = index / 65535;
                                entry = index % 65535;
                                for (short slot = 0; slot < 5; slot++)
                                {
                                    if (readings[slot][page][entry].count != 0)
                                    {
                                        readings[slot][page][entry].value /= readings[slot][page][entry].count;
                                        if (index == 0 || ranges[slot][0] < readings[slot][page][entry].value)
                                            ranges[slot][0] = readings[slot][page][entry].value;
                                        if (index == 0 || ranges[slot][1] > readings[slot][page][entry].value)
                                            ranges[slot][1] = readings[slot][page][entry].value;
                                    }
                                }
                            }
                            Array.Clear(values, 0, 40);
                            for (index = 0; index < elementCount; index++)
                            {
                                for (short slot = 0; slot < 4; slot++)
                                {
                                    int component;
                                    // values[corner + 4 × component] gathers the averaged value of
                                    // components 0-4 at each corner; an empty corner keeps 0.
                                    for (component = 0; component < 5; component++)
                                        values[slot + 4 * component] = 0;
                                    if (elementJoints[slot][index] != 0)
                                    {
                                        component = elementJoints[slot][index] - 1;
                                        page = component / 65535;
                                        entry = component % 65535;
                                        for (component = 0; component < 5; component++)
                                            values[slot + component * 4] = readings[component][page][entry].value;
                                    }
                                }
                                for (short slot = 0; slot < 5; slot++)
                                {
                                    // Component slot goes to record 15 + 2·N0 + 6c + slot, just
                                    // after the combination's displacement record. Example: N0 =
                                    // 2, c = 1 and slot 0 give record 25.
                                    offset = 4 + (1 + slot + 6 * combo + 10 + 2 * combos.ComboNumber[0] + 4) * recordSize + 4L * (uint) index * 4;
                                    SolverStreamExtensions.SeekTo(output, offset, SeekOrigin.Begin);
                                    SolverStreamExtensions.WriteArray(output, values, 4, slot * 4);
                                }
                            }
                            for (index = 0; index < 5; index++)
                            {
                                // 2 + index in this formula, minus 8 bytes, reaches the tail of
                                // record 15 + 2·N0 + 6c + index, matching the data just written.
                                offset = 4 + (2 + index + 6 * combo + 10 + 2 * combos.ComboNumber[0] + 4) * recordSize - 8;
                                SolverStreamExtensions.SeekTo(output, offset, SeekOrigin.Begin);
                                SolverStreamExtensions.WriteArray(output, ranges[index], 2, 0);
                            }
                        }
                    }
                }
                finally
                {
                    files.Close(input);
                }

                try
                {
                    // The displacement file is reopened for strength combinations, whose offsets
                    // sit at table entry c + N0.
                    input = files.OpenRead(SolverFileKind.Displacements);
                    if (input == null) return output != null;
                    for (short combo = 0; combo < combos.ComboNumber[1]; combo++)
                    {
                        short record = (short) (combo + combos.ComboNumber[0]);
                        SolverStreamExtensions.SeekTo(input, 2 + record * 4, SeekOrigin.Begin);
                        long offset = SolverStreamExtensions.ReadInt(input);
                        if (offset != 0)
                        {
                            SolverStreamExtensions.SeekTo(input, offset, SeekOrigin.Begin);
                            for (index = 0; index < info.JointCount; index++)
                            {
                                SolverStreamExtensions.ReadArray(input, values, 3, 0);
                                page = index / 65535;
                                entry = index % 65535;
                                readings[0][page][entry].value = values[0];
                            }
                            for (index = 0; index < info.JointCount; index++)
                            {
                                page = index / 65535;
                                entry = index % 65535;
                                if (index == 0 || ranges[0][0] < readings[0][page][entry].value)
                                    ranges[0][0] = readings[0][page][entry].value;
                                if (index == 0 || ranges[0][1] > readings[0][page][entry].value)
                                    ranges[0][1] = readings[0][page][entry].value;
                            }
                            Array.Clear(values, 0, 40);
                            for (index = 0; index < elementCount; index++)
                            {
                                for (short slot = 0; slot < 4; slot++)
                                {
                                    values[slot] = 0;
                                    if (elementJoints[slot][index] != 0)
                                    {
                                        int joint = elementJoints[slot][index] - 1;
                                        page = joint / 65535;
                                        entry = joint % 65535;
                                        values[slot] = readings[0][page][entry].value;
                                    }
                                }
                                // Record 14 + 2·N0 + 6c, the first of the combination's six.
                                offset = 4 + (6 * combo + 10 + 2 * combos.ComboNumber[0] + 4) * recordSize + 4L * (uint) index * 4;
                                SolverStreamExtensions.SeekTo(output, offset, SeekOrigin.Begin);
                                SolverStreamExtensions.WriteArray(output, values, 4, 0);
                            }
                            offset = 4 + (1 + 6 * combo + 10 + 2 * combos.ComboNumber[0] + 4) * recordSize - 8;
                            SolverStreamExtensions.SeekTo(output, offset, SeekOrigin.Begin);
                            SolverStreamExtensions.WriteArray(output, ranges[0], 2, 0);
                        }
                    }
                }
                finally
                {
                    files.Close(input);
                }

                // Reaching the end returns true when output exists; inputs missing along the way
                // only leave their records zero.
                return output != null;
            }
            finally
            {
                // The buffered stream is rewound and copied into the contours file here, so the
                // early returns also store everything written up to that point. CloseOutput is
                // then called in both modes.
                if (buffered)
                {
                    using (Stream target = files.OpenWrite(SolverFileKind.Contours, true))
                    {
                        output.Seek(0, SeekOrigin.Begin);
                        output.CopyTo(target);
                    }
                }

                files.CloseOutput(output);
            }
        }

        /// <summary>
        /// Fills records 10-11 from element results and records 12-13 from spring reactions,
        /// reusing the caller's buffers. It leaves ranges[0..1], values, jointIds and
        /// readings[0..1] changed.
        /// </summary>
        private void WriteElementAndJointResults(SolverInfo info, ushort[][] elementJoints, Stream output, float[][] ranges,
            Reading[][][] readings, ushort[] jointIds, short elementCount, float[] values, long recordSize)
        {
            Stream input = null;
            short index;
            try
            {
                input = files.OpenRead(SolverFileKind.ElementResults);
                if (input != null)
                {
                    // The element-results file starts with the count and the 1-based ids of the
                    // elements it covers.
                    short count = (short) SolverStreamExtensions.ReadUShort(input);
                    ushort[] elementIds = new ushort[count];
                    if (count > 0)
                        SolverStreamExtensions.ReadArray(input, elementIds, count, 0);
                    for (index = 0; index < 2; index++)
                    {
                        ranges[index][0] = -1e30f;
                        ranges[index][1] = 1e30f;
                    }
                    float[] first = new float[4 * elementCount];
                    float[] second = new float[4 * elementCount];
                    for (index = 0; index < count; index++)
                    {
                        // Each element entry is 24 bytes holding six floats; only the second and
                        // the fifth are taken.
                        SolverStreamExtensions.SeekTo(input, 4, SeekOrigin.Current);
                        float firstValue = SolverStreamExtensions.ReadFloat(input);
                        SolverStreamExtensions.SeekTo(input, 4, SeekOrigin.Current);
                        SolverStreamExtensions.SeekTo(input, 4, SeekOrigin.Current);
                        float secondValue = SolverStreamExtensions.ReadFloat(input);
                        SolverStreamExtensions.SeekTo(input, 4, SeekOrigin.Current);
                        short element = (short) elementIds[index];
                        // Each element's value is copied to all four corners of its slot in first
                        // and second; for example, element id 2 fills indexes 4 to 7.
                        for (short corner = 0; corner < 4; corner++)
                        {
                            first[4 * (element - 1) + corner] = firstValue;
                            second[4 * (element - 1) + corner] = secondValue;
                        }
                        if (ranges[0][0] < firstValue)
                            ranges[0][0] = firstValue;
                        if (ranges[0][1] > firstValue)
                            ranges[0][1] = firstValue;
                        if (ranges[1][0] < secondValue)
                            ranges[1][0] = secondValue;
                        if (ranges[1][1] > secondValue)
                            ranges[1][1] = secondValue;
                    }
                    for (index = 0; index < 2; index++)
                    {
                        // Sentinels that survive mean no element was listed, so the range is
                        // stored as 0,0.
                        if (ranges[index][0] == -1e30f && ranges[index][1] == 1e30f)
                        {
                            ranges[index][0] = 0;
                            ranges[index][1] = 0;
                        }
                    }
                    for (index = 0; index < elementCount; index++)
                    {
                        // Records 10 and 11, with each element at 16 × index bytes into the
                        // record.
                        long position = 4 + 10 * recordSize + 4L * (uint) index * 4;
                        SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                        SolverStreamExtensions.WriteArray(output, first, 4, index * 4);
                        position = 4 + 11 * recordSize + 4L * (uint) index * 4;
                        SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                        SolverStreamExtensions.WriteArray(output, second, 4, index * 4);
                    }
                    for (index = 0; index < 2; index++)
                    {
                        // index + 6 + 1 + 4 records in, minus 8 bytes, is the tail of record 10 +
                        // index.
                        long position = 4 + (index + 6 + 1 + 4) * recordSize - 8;
                        SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                        SolverStreamExtensions.WriteArray(output, ranges[index], 2, 0);
                    }
                }
            }
            finally
            {
                files.Close(input);
            }
            // Ranges 0 and 1 are cleared after the element-result pass; when the spring file
            // opens, joint 0's values replace them at index 0.
            Array.Clear(ranges[0], 0, 2);
            Array.Clear(ranges[1], 0, 2);
            try
            {
                input = files.OpenRead(SolverFileKind.SpringReactions);
                if (input != null)
                {
                    // After a 2-byte header, each joint has two floats and two ushort flags. A
                    // component's value is kept only when its flag is positive, otherwise it
                    // becomes 0, and that 0 still enters the range.
                    SolverStreamExtensions.SeekTo(input, 2, SeekOrigin.Begin);
                    for (index = 0; index < info.JointCount; index++)
                    {
                        int page = index / 65535;
                        int entry = index % 65535;
                        SolverStreamExtensions.ReadArray(input, values, 2, 0);
                        SolverStreamExtensions.ReadArray(input, jointIds, 2, 0);
                        for (short component = 0; component < 2; component++)
                        {
                            if (jointIds[component] > 0)
                                readings[component][page][entry].value = values[component];
                            else
                                readings[component][page][entry].value = 0;
                            if (index == 0 || ranges[component][0] < readings[component][page][entry].value)
                                ranges[component][0] = readings[component][page][entry].value;
                            if (index == 0 || ranges[component][1] > readings[component][page][entry].value)
                                ranges[component][1] = readings[component][page][entry].value;
                        }
                    }
                    Array.Clear(values, 0, 40);
                    for (index = 0; index < elementCount; index++)
                    {
                        for (short corner = 0; corner < 4; corner++)
                        {
                            values[corner] = values[4 + corner] = 0;
                            if (elementJoints[corner][index] != 0)
                            {
                                int joint = elementJoints[corner][index] - 1;
                                int page = joint / 65535;
                                int entry = joint % 65535;
                                values[corner] = readings[0][page][entry].value;
                                values[corner + 4] = readings[1][page][entry].value;
                            }
                        }

                        for (short component = 0; component < 2; component++)
                        {
                            // Records 12 and 13: component 0 comes from values[0..3] and component
                            // 1 from values[4..7].
                            long position = 4 + (8 + component + 4) * recordSize + 4L * (uint) index * 4;
                            SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                            SolverStreamExtensions.WriteArray(output, values, 4, component * 4);
                        }
                    }
                    for (index = 0; index < 2; index++)
                    {
                        long position = 4 + (index + 8 + 1 + 4) * recordSize - 8;
                        SolverStreamExtensions.SeekTo(output, position, SeekOrigin.Begin);
                        SolverStreamExtensions.WriteArray(output, ranges[index], 2, 0);
                    }
                }
            }
            finally
            {
                files.Close(input);
            }
        }

        /// <summary>
        /// Loads one record's four corner values per element into Prop[0..3], then its max/min into
        /// contour_value[2..3], and uses secondRecord to decide how Prop[4..7] is filled. Returns
        /// false when the record lies beyond the header's record count or when the stored maximum
        /// is below the minimum.
        /// </summary>
        private bool ReadContour(Stream stream, ResultGrid grid, short record, short secondRecord)
        {
            // These defaults remain when the record index is out of range.
            grid.contour_value[2] = 1;
            grid.contour_value[3] = 0;
            SolverStreamExtensions.SeekTo(stream, 0, SeekOrigin.Begin);
            short elementCount = (short) SolverStreamExtensions.ReadUShort(stream);
            short recordCount = (short) SolverStreamExtensions.ReadUShort(stream);
            if (record >= recordCount)
                return false;
            // Same layout Create writes: record r starts at 4 + r × (16 × elementCount + 8).
            long recordSize = 16L * (uint) elementCount + 8;
            long position = 4 + record * recordSize;
            SolverStreamExtensions.SeekTo(stream, position, SeekOrigin.Begin);
            // Results are allocated in blocks of 512, and the last block has one slot more than
            // the remainder. Example: 1100 elements give two full blocks and a third of 77.
            short blocks = (short) (ushort) (elementCount / 512);
            short remainder = (short) (ushort) (elementCount % 512);
            short index = 0;
            for (; index < blocks; index = (short) (ushort) (index + 1))
                grid.Results[index] =
                    Enumerable.Range(0, 512).Select(_ => new MatResult()).ToArray();
            if (remainder > 0)
                grid.Results[blocks] =
                    Enumerable.Range(0, remainder + 1).Select(_ => new MatResult()).ToArray();
            index = 0;
            for (; index < elementCount; index = (short) (ushort) (index + 1))
            {
                MatResult result = grid.GetResult(index);
                SolverStreamExtensions.ReadArray(stream, result.Prop, 4, 0);
                // When the record is its own second record, its four values are duplicated into
                // Prop[4..7].
                if (record == secondRecord)
                    Array.Copy(result.Prop, 0, result.Prop, 4, 4);
            }
            // After the element data the stream sits on the record's 8-byte tail, maximum first
            // and minimum second.
            SolverStreamExtensions.ReadArray(stream, grid.contour_value, 2, 2);
            if (grid.contour_value[2] < grid.contour_value[3])
                return false;
            if (secondRecord >= 0)
            {
                if (record == secondRecord)
                    return true;
                // Records 20 and 21 swap with each other; any other record is re-read into
                // Prop[4..7]. secondRecord only decides whether this pass runs.
                if (record == 20)
                    record = 21;
                else if (record == 21)
                    record = 20;
                position = 4 + record * recordSize;
                SolverStreamExtensions.SeekTo(stream, position, SeekOrigin.Begin);
                index = 0;
                for (; index < elementCount; index = (short) (ushort) (index + 1))
                {
                    MatResult result = grid.GetResult(index);
                    SolverStreamExtensions.ReadArray(stream, result.Prop, 4, 4);
                }
                return true;
            }
            return true;
        }
    }
}
