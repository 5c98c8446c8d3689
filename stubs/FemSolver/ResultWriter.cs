// Part of the stand-in for the FEM solver program: writes the result files mats00NN.res.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FemSolver
{
    internal static partial class Program
    {
        /// <summary>
        /// Writes a plate model's results into one folder: the messages as two text files, a
        /// design-completed note, then binary files of model data, joint loads and displacements,
        /// reactions, moments, soil bearing, envelopes and steel design. The constructor splits
        /// combinations into service ones (type 1) and ultimate ones (any other type). Each
        /// envelope or design file searches one of these sets through Extremes, which reports
        /// combinations counted from 1, or 0 for an empty set. Files built with Header start with a
        /// 2-byte combination count and one 4-byte offset slot per combination, which Offset
        /// back-fills just before that combination's data.
        /// </summary>
        private sealed class ResultWriter
        {
            private readonly SolverInput input;
            private readonly MatModel model;
            private readonly string folder;
            private readonly int combinations;
            private readonly int[] service, ultimate;

            public ResultWriter(SolverInput input, MatModel model, string folder)
            {
                this.input = input;
                this.model = model;
                this.folder = folder;
                this.combinations = input.Combinations.Count;
                this.service = Enumerable.Range(0, this.combinations).Where(c => input.CombinationTypes[c] == 1).ToArray();
                this.ultimate = Enumerable.Range(0, this.combinations).Where(c => input.CombinationTypes[c] != 1).ToArray();
            }

            private int N => this.model.N;

            private int Elements => this.model.Plates.Count;

            public void WriteAll(List<string> messages)
            {
                File.WriteAllLines(this.Path(SolverOutput), messages);
                File.WriteAllLines(this.Path(SpOut), messages);
                File.WriteAllText(this.Path(DesignExecution), "Design completed." + Environment.NewLine);
                this.WriteModel();
                this.WriteJointVectors(ForceVectors, (c, j) => new[] { this.model.Loads[c][3 * j], this.model.Loads[c][3 * j + 1], this.model.Loads[c][3 * j + 2] });
                this.WriteJointVectors(Displacements, (c, j) => new[] { -this.model.Solutions[c][3 * j] * 12, this.model.Solutions[c][3 * j + 1], this.model.Solutions[c][3 * j + 2] });
                for (int kind = 0; kind < 5; kind++)
                {
                    this.WriteReactions(kind);
                }

                this.WriteSumOfReactions();
                this.WriteElementMoments();
                this.WriteSoilBearing();
                this.WriteMomentEnvelopes();
                this.WriteDisplacementEnvelope();
                this.WriteSoilSummary();
                this.WriteDesign();
                this.WriteElementForces();
            }

            private string Path(int kind) => System.IO.Path.Combine(this.folder, FileName(kind));

            private void Save(int kind, Action<BinaryWriter> write)
            {
                using (var writer = new BinaryWriter(File.Create(this.Path(kind))))
                {
                    write(writer);
                }
            }

            /// <summary>A 2-byte combination count and one 4-byte offset per combination, filled in by Offset.</summary>
            private void Header(BinaryWriter w)
            {
                w.Write((short)this.combinations);
                for (int c = 0; c < this.combinations; c++) w.Write(0);
            }

            private static void Offset(BinaryWriter w, int c)
            {
                long position = w.BaseStream.Position;
                w.Seek(2 + 4 * c, SeekOrigin.Begin);
                w.Write((int)position);
                w.Seek((int)position, SeekOrigin.Begin);
            }

            private void WriteModel()
            {
                this.Save(Model, w =>
                {
                    foreach (int v in new[] { this.N, this.combinations, this.input.SelfWeight ? 1 : 0, 0, this.input.DesignCode, 3 * this.N, 0, 0, 0, 0, 1 }) w.Write((short)v);
                    var nelem = new ushort[10];
                    var kelem = new ushort[10];
                    nelem[1] = (ushort)this.Elements;
                    kelem[0] = 1;
                    kelem[1] = 2;
                    foreach (var v in nelem.Concat(kelem).Concat(new ushort[20])) w.Write(v);
                    for (int c = 0; c < this.combinations; c++) w.Write((short)1);
                    for (int c = 0; c < this.combinations; c++) w.Write((short)this.input.CombinationTypes[c]);
                    for (int c = 0; c < this.combinations; c++) { w.Write((short)c); w.Write((short)c); }
                    for (int c = 0; c < this.combinations; c++) w.Write((short)this.model.Iterations[c]);
                    for (int axis = 0; axis < 3; axis++)
                    {
                        for (int j = 0; j < this.N; j++) w.Write((short)(3 * j + axis + 1));
                    }
                });
            }

            private void WriteJointVectors(int kind, Func<int, int, double[]> values)
            {
                this.Save(kind, w =>
                {
                    this.Header(w);
                    for (int c = 0; c < this.combinations; c++)
                    {
                        Offset(w, c);
                        for (int j = 0; j < this.N; j++)
                        {
                            foreach (var v in values(c, j)) w.Write((float)v);
                        }
                    }
                });
            }

            /// <summary>The (joint, direction) pairs that carry a reaction of the kind.</summary>
            private List<int[]> Pairs(int kind)
            {
                var pairs = new List<int[]>();
                for (int j = 0; j < this.N; j++)
                {
                    for (int d = 0; d < 3; d++)
                    {
                        bool has = kind == 0 ? d == 0 && this.model.SoilStiffness[j] > 0
                            : kind == 1 ? d == 0 && this.model.SpringStiffness[j] > 0
                            : kind == 2 ? d == 0 && this.model.PileStiffness[j] > 0
                            : kind == 3 && this.model.Restrained[j] != null && this.model.Restrained[j][d];
                        if (has) pairs.Add(new[] { j, d });
                    }
                }

                return pairs;
            }

            private void WriteReactions(int kind)
            {
                var pairs = this.Pairs(kind);
                this.Save(SoilResultant + kind, w =>
                {
                    this.Header(w);
                    w.Write(pairs.Count);
                    foreach (var p in pairs) { w.Write((ushort)p[0]); w.Write((ushort)p[1]); }
                    for (int c = 0; c < this.combinations; c++)
                    {
                        Offset(w, c);
                        foreach (var p in pairs) w.Write((float)this.model.Reaction(c, p[0], kind)[p[1]]);
                    }
                });

                // Envelopes: the service file, then the ultimate one right after it.
                for (int level = 0; level < 2; level++)
                {
                    var set = level == 0 ? this.service : this.ultimate;
                    this.Save(EnvelopesFirst + 2 * kind + level, w =>
                    {
                        w.Write(pairs.Count);
                        foreach (var p in pairs) { w.Write((ushort)p[0]); w.Write((ushort)p[1]); }
                        foreach (var p in pairs)
                        {
                            var e = Extremes(set, c => this.model.Reaction(c, p[0], kind)[p[1]]);
                            w.Write((float)e.Min); w.Write((float)e.Max); w.Write((short)e.MinCombination); w.Write((short)e.MaxCombination);
                        }
                    });
                }
            }

            private (double Min, double Max, int MinCombination, int MaxCombination) Extremes(IEnumerable<int> set, Func<int, double> value)
            {
                double min = 0, max = 0;
                int minC = 0, maxC = 0;
                foreach (int c in set)
                {
                    double v = value(c);
                    if (minC == 0 || v < min) { min = v; minC = c + 1; }
                    if (maxC == 0 || v > max) { max = v; maxC = c + 1; }
                }

                return (min, max, minC, maxC);
            }

            private void WriteSumOfReactions()
            {
                double area = this.model.Plates.Sum(p => p.Area);
                double cx = 0, cy = 0;
                var xy = this.input.Joints.Values.ToArray();
                for (int e = 0; e < this.Elements; e++)
                {
                    var points = this.model.ElementJoints[e].Select(j => xy[j]).ToArray();
                    cx += this.model.Plates[e].Area * points.Average(p => p[0]);
                    cy += this.model.Plates[e].Area * points.Average(p => p[1]);
                }

                cx = area > 0 ? cx / area : 0;
                cy = area > 0 ? cy / area : 0;
                this.Save(SumOfReactions, w =>
                {
                    this.Header(w);
                    w.Write((float)cx); w.Write((float)cy); w.Write(0f);
                    w.Write((short)7);
                    for (int c = 0; c < this.combinations; c++)
                    {
                        Offset(w, c);
                        var total = new double[3];
                        for (int kind = 0; kind < 5; kind++)
                        {
                            var sum = new double[3];
                            for (int j = 0; j < this.N; j++)
                            {
                                var r = this.model.Reaction(c, j, kind);
                                sum[0] += r[0];
                                sum[1] += r[1] + r[0] * (xy[j][1] - cy);
                                sum[2] += r[2] - r[0] * (xy[j][0] - cx);
                            }

                            for (int i = 0; i < 3; i++) { w.Write((float)sum[i]); total[i] += sum[i]; }
                        }

                        var loads = new double[3];
                        for (int j = 0; j < this.N; j++)
                        {
                            var f = this.model.Loads[c];
                            loads[0] += f[3 * j];
                            loads[1] += f[3 * j + 1] + f[3 * j] * (xy[j][1] - cy);
                            loads[2] += f[3 * j + 2] - f[3 * j] * (xy[j][0] - cx);
                        }

                        foreach (var v in total.Concat(loads)) w.Write((float)v);
                    }
                });
            }

            /// <summary>Wood-Armer design moments: top X, top Y (0 or less), bottom X, bottom Y (0 or more).</summary>
            private static double[] Design(double[] m) => new[]
            {
                Math.Min(0, m[0] - Math.Abs(m[2])), Math.Min(0, m[1] - Math.Abs(m[2])),
                Math.Max(0, m[0] + Math.Abs(m[2])), Math.Max(0, m[1] + Math.Abs(m[2]))
            };

            private void WriteElementMoments()
            {
                foreach (bool design in new[] { false, true })
                {
                    this.Save(design ? ElementDesignMoments : ElementMoments, w =>
                    {
                        this.Header(w);
                        w.Write((ushort)this.Elements);
                        for (int c = 0; c < this.combinations; c++)
                        {
                            Offset(w, c);
                            for (int e = 0; e < this.Elements; e++)
                            {
                                for (int a = 0; a < 4; a++)
                                {
                                    var m = this.model.Moments(c, e, a);
                                    w.Write((ushort)(this.model.ElementJoints[e][a] + 1));
                                    foreach (var v in design ? Design(m) : m) w.Write((float)v);
                                }
                            }
                        }
                    });
                }
            }

            private int[] SoilElements() => Enumerable.Range(0, this.Elements).Where(e => this.model.Plates[e].Soil != null).ToArray();

            /// <summary>Displacement (in, up positive) and soil pressure (ksf, compression positive) at a corner.</summary>
            private double[] Bearing(int c, int e, int a)
            {
                int j = this.model.ElementJoints[e][a];
                double u = this.model.Solutions[c][3 * j];
                return new[] { -u * 12, this.model.ActiveSoil[c][j] ? this.model.Plates[e].Soil[0] * u : 0 };
            }

            private void WriteSoilBearing()
            {
                var ids = this.SoilElements();
                this.Save(SoilBearing, w =>
                {
                    this.Header(w);
                    w.Write((ushort)ids.Length);
                    foreach (int e in ids) w.Write((ushort)(e + 1));
                    foreach (int c in this.service)
                    {
                        Offset(w, c);
                        foreach (int e in ids)
                        {
                            for (int a = 0; a < 4; a++)
                            {
                                w.Write((ushort)(this.model.ElementJoints[e][a] + 1));
                                foreach (var v in this.Bearing(c, e, a)) w.Write((float)v);
                            }
                        }
                    }
                });
            }

            private void WriteSoilSummary()
            {
                var ids = this.SoilElements();
                this.Save(SoilSummary, w =>
                {
                    w.Write((ushort)ids.Length);
                    foreach (int e in ids) w.Write((ushort)(e + 1));
                    foreach (int e in ids)
                    {
                        double upDz = 0, upQz = 0, downDz = 0, downQz = 0;
                        int upNode = 0, upC = 0, downNode = 0, downC = 0;
                        foreach (int c in this.service)
                        {
                            for (int a = 0; a < 4; a++)
                            {
                                var b = this.Bearing(c, e, a);
                                int node = this.model.ElementJoints[e][a] + 1;
                                if (upC == 0 || b[0] > upDz) { upDz = b[0]; upQz = b[1]; upNode = node; upC = c + 1; }
                                if (downC == 0 || b[1] > downQz) { downDz = b[0]; downQz = b[1]; downNode = node; downC = c + 1; }
                            }
                        }

                        w.Write((float)upDz); w.Write((float)upQz); w.Write((ushort)upNode); w.Write((ushort)upC);
                        w.Write((float)downDz); w.Write((float)downQz); w.Write((ushort)downNode); w.Write((ushort)downC);
                    }
                });
            }

            private void WriteDisplacementEnvelope()
            {
                this.Save(DisplacementEnvelope, w =>
                {
                    w.Write((short)this.N);
                    for (int j = 0; j < this.N; j++)
                    {
                        var e = Extremes(this.service, c => -this.model.Solutions[c][3 * j] * 12);
                        w.Write((float)e.Max); w.Write((float)e.Min); w.Write((short)e.MaxCombination); w.Write((short)e.MinCombination);
                    }
                });
            }

            private void WriteMomentEnvelopes()
            {
                this.Save(MomentEnvelopes, w =>
                {
                    w.Write((short)this.Elements);
                    for (int e = 0; e < this.Elements; e++)
                    {
                        foreach (bool bottom in new[] { false, true })
                        {
                            var combinationsOf = new short[12];
                            var values = new float[56];
                            for (int a = 0; a < 4; a++)
                            {
                                combinationsOf[a == 0 ? 0 : 3 * a] = (short)(this.model.ElementJoints[e][a] + 1);
                                for (int direction = 0; direction < 2; direction++)
                                {
                                    int slot = (bottom ? 2 : 0) + direction;
                                    int corner = a;
                                    var ext = Extremes(this.ultimate, c => Design(this.model.Moments(c, e, corner))[slot]);
                                    int c0 = bottom ? ext.MaxCombination : ext.MinCombination;
                                    combinationsOf[a == 0 ? 1 + direction : 3 * a + 1 + direction] = (short)c0;
                                    if (c0 == 0) continue;
                                    var m = this.model.Moments(c0 - 1, e, a);
                                    for (int i = 0; i < 6; i++) values[14 * a + 7 * direction + i] = (float)m[i];
                                    values[14 * a + 7 * direction + 6] = (float)Design(m)[slot];
                                }
                            }

                            foreach (var v in combinationsOf) w.Write(v);
                            foreach (var v in values) w.Write(v);
                        }
                    }
                });
            }

            private void WriteDesign()
            {
                this.Save(PostDesign, w =>
                {
                    w.Write((ushort)this.Elements);
                    for (int e = 0; e < this.Elements; e++)
                    {
                        var plate = this.model.Plates[e];
                        foreach (bool bottom in new[] { false, true })
                        {
                            var nodes = new ushort[4];
                            var statuses = new short[3];
                            var values = new float[9];
                            for (int direction = 0; direction < 2; direction++)
                            {
                                int slot = (bottom ? 2 : 0) + direction;
                                int element = e;
                                var ext = Extremes(this.ultimate, c => Enumerable.Range(0, 4).Average(a => Design(this.model.Moments(c, element, a))[slot]));
                                int c0 = bottom ? ext.MaxCombination : ext.MinCombination;
                                double moment = bottom ? ext.Max : ext.Min;
                                int node = 0;
                                if (c0 > 0)
                                {
                                    int corner = Enumerable.Range(0, 4).OrderByDescending(a => Math.Abs(Design(this.model.Moments(c0 - 1, element, a))[slot])).First();
                                    node = this.model.ElementJoints[e][corner] + 1;
                                }

                                // Plain lever-arm steel: As = Mu / (0.9 fy 0.9 d), at least 0.0018 t.
                                double depth = Math.Max(1, plate.Thickness - 3.25);
                                double steel = Math.Abs(moment) * 12 / (0.9 * plate.Bar[0] * 0.9 * depth);
                                double minimum = 0.0018 * plate.Thickness * 12;
                                short status = 0;
                                if (steel < minimum) { steel = minimum; status = 6; }
                                if (steel > 0.025 * depth * 12) status = 8;
                                nodes[2 * direction] = (ushort)node;
                                nodes[2 * direction + 1] = (ushort)c0;
                                statuses[1 + direction] = status;
                                values[3 * (1 + direction) + 1] = (float)moment;
                                values[3 * (1 + direction) + 2] = (float)steel;
                            }

                            foreach (var v in nodes) w.Write(v);
                            foreach (var v in statuses) w.Write(v);
                            foreach (var v in values) w.Write(v);
                        }
                    }
                });
            }

            private void WriteElementForces()
            {
                this.Save(ElementForces, w =>
                {
                    w.Write((ushort)this.Elements);
                    for (int e = 0; e < this.Elements; e++)
                    {
                        foreach (bool bottom in new[] { false, true })
                        {
                            var values = new float[20];
                            for (int a = 0; a < 4; a++)
                            {
                                int corner = a, element = e;
                                var ext = Extremes(this.ultimate, c => this.model.Moments(c, element, corner)[bottom ? 3 : 4]);
                                int c0 = bottom ? ext.MaxCombination : ext.MinCombination;
                                w.Write((ushort)(this.model.ElementJoints[e][a] + 1));
                                w.Write((ushort)c0);
                                if (c0 == 0) continue;
                                var m = this.model.Moments(c0 - 1, e, a);
                                values[5 * a] = (float)m[0];
                                values[5 * a + 1] = (float)m[1];
                                values[5 * a + 2] = (float)m[2];
                                values[5 * a + 3] = (float)m[bottom ? 3 : 4];
                                values[5 * a + 4] = (float)m[5];
                            }

                            foreach (var v in values) w.Write(v);
                        }
                    }
                });
            }
        }
    }
}
