// Stand-in for the FEM solver program (FemAnalyzer64/symeVo.exe), which cannot be had.
// It reads the input file the program writes (mats0001.res) and computes a plain mat on springs:
// rectangular plate elements (12-DOF non-conforming bending element: w, dw/dy, -dw/dx per joint)
// on tension-free Winkler soil, nodal springs, piles and restrained joints, one linear solve per
// load combination with soil in uplift switched off. It then writes the result files
// mats00NN.res in the layouts SolverInterop and ResultContourFileInterop read. Slaved nodes,
// punching shear and code design rules are not modelled; steel is a plain lever-arm estimate.
// Units are those of the input: ft, in, kip, ksi, kcf, psf; results in in, kip, kip-ft, ksf.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace FemSolver
{
    internal static partial class Program
    {
        // File numbers, as Io.SolverFileKind numbers them.
        private const int SolverOutput = 2, Model = 3, DesignExecution = 4, SpOut = 5, ForceVectors = 8, Displacements = 9,
            SoilResultant = 10, SpringResultant = 11, PileResultant = 12, RestraintResultant = 13, SlavedResultant = 14,
            EnvelopesFirst = 15, SumOfReactions = 25, ElementMoments = 26, ElementDesignMoments = 27, SoilBearing = 28,
            MomentEnvelopes = 29, DisplacementEnvelope = 30, SoilSummary = 31, PostDesign = 32, ElementForces = 33;

        private static readonly List<string> Messages = new List<string>();

        private static int Main(string[] args)
        {
            try
            {
                if (args.Length < 1 || !File.Exists(args[0]))
                {
                    Console.WriteLine("Solution Error: input file not found.");
                    return 2;
                }

                var input = SolverInput.Read(args[0]);
                Say("Stand-in mat solver");
                Say(string.Format(CultureInfo.InvariantCulture, "Joints: {0}, elements: {1}, load combinations: {2}", input.JointCount, input.Elements.Count, input.Combinations.Count));
                var model = new MatModel(input);
                model.SolveAll(Say);
                new ResultWriter(input, model, Path.GetDirectoryName(Path.GetFullPath(args[0]))).WriteAll(Messages);
                Say("Solution completed.");
                File.AppendAllText(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[0])), FileName(SolverOutput)), "Solution completed." + Environment.NewLine);
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("Solution Error: " + e.Message);
                Console.Error.WriteLine(e);
                return 1;
            }
        }

        private static void Say(string line)
        {
            Messages.Add(line);
            Console.WriteLine(line);
        }

        public static string FileName(int kind) => string.Format(CultureInfo.InvariantCulture, "mats{0:D4}.res", kind);

        /// <summary>The sections of the input file, in the order the program writes them.</summary>
        private sealed class SolverInput
        {
            public int DesignCode, MaxIterations, JointCount;
            public bool SelfWeight;
            public double MaxDisplacement, UpliftLimit;
            public readonly List<int[]> Restraints = new List<int[]>();
            public readonly List<double[]> Soils = new List<double[]>(), Concretes = new List<double[]>(), Bars = new List<double[]>(), Designs = new List<double[]>();
            public readonly List<double[]> PointLoadValues = new List<double[]>();
            public readonly List<double> SurfaceLoadValues = new List<double>();
            public int[] PointOffsets = new int[26], SurfaceOffsets = new int[26];
            public readonly List<int[]> JointLoads = new List<int[]>();
            public readonly List<double[]> SpringValues = new List<double[]>();
            public readonly List<int[]> SpringJoints = new List<int[]>();
            public readonly List<double> Widths = new List<double>(), Heights = new List<double>(), Thicknesses = new List<double>();
            public readonly List<int[]> Elements = new List<int[]>();
            public readonly List<double[]> Combinations = new List<double[]>();
            public readonly List<int> CombinationTypes = new List<int>();
            public readonly SortedDictionary<int, double[]> Joints = new SortedDictionary<int, double[]>();

            private string[] lines;
            private int pos;

            public static SolverInput Read(string path)
            {
                var r = new SolverInput { lines = File.ReadAllLines(path), pos = 8 };
                var l = r.Ints();
                r.DesignCode = l[0];
                r.MaxIterations = Math.Max(1, Math.Min(l[2], 20));
                var d = r.Doubles();
                r.SelfWeight = d[0] == 1;
                r.MaxDisplacement = d[2];
                r.UpliftLimit = d[5];
                l = r.Ints();
                r.JointCount = l[0];
                for (int i = 0; i < l[1]; i++) r.Restraints.Add(r.Ints());
                for (int i = 0; i < l[2]; i++)
                {
                    // Slaved node groups are not modelled: their joint lines are skipped.
                    int count = r.Ints()[1];
                    r.pos += count;
                }
                var p = r.Ints();
                r.Rows(r.Soils, p[0]);
                r.Rows(r.Concretes, p[1]);
                r.Rows(r.Bars, p[2]);
                r.Rows(r.Designs, p[3]);
                var counts = r.Ints();
                int combinations = counts[0];
                for (int c = 0, sum = 0; c < 26; sum += counts[1 + c], c++) r.PointOffsets[c] = sum;
                for (int c = 0, sum = 0; c < 26; sum += counts[27 + c], c++) r.SurfaceOffsets[c] = sum;
                r.Rows(r.PointLoadValues, counts.Skip(1).Take(26).Sum());
                for (int i = counts.Skip(27).Take(26).Sum(); i > 0; i--) r.SurfaceLoadValues.Add(r.Doubles()[0]);
                for (int i = r.Ints()[0]; i > 0; i--) r.JointLoads.Add(r.Ints());
                r.pos++;
                int springJoints = r.Ints()[1];
                if (springJoints > 0)
                {
                    r.Rows(r.SpringValues, r.Ints()[0]);
                    for (int i = 0; i < springJoints; i++) r.SpringJoints.Add(r.Ints());
                }

                r.pos++;
                var sizes = r.Ints();
                for (int i = 0; i < sizes[0]; i++) r.Widths.Add(r.Doubles()[0]);
                for (int i = 0; i < sizes[1]; i++) r.Heights.Add(r.Doubles()[0]);
                for (int i = 0; i < sizes[2]; i++) r.Thicknesses.Add(r.Doubles()[0]);
                // Element rows carry 12 values and 26 surface load indices.
                while (r.pos < r.lines.Length && r.lines[r.pos].Split(',').Length == 38) r.Elements.Add(r.Ints());
                for (int i = 0; i < combinations; i++)
                {
                    var row = r.Doubles();
                    r.CombinationTypes.Add((int)row[1]);
                    r.Combinations.Add(row.Skip(6).ToArray());
                }

                for (int i = 0; i < r.JointCount; i++)
                {
                    var row = r.Doubles();
                    r.Joints[(int)row[0]] = new[] { row[1], row[2] };
                }

                return r;
            }

            private void Rows(List<double[]> target, int count)
            {
                for (int i = 0; i < count; i++) target.Add(this.Doubles());
            }

            private double[] Doubles() => this.lines[this.pos++].Split(',').Select(v => double.Parse(v.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture)).ToArray();

            private int[] Ints() => this.Doubles().Select(v => (int)v).ToArray();
        }

        /// <summary>The assembled mat and its solution, one per load combination.</summary>
        private sealed class MatModel
        {
            private const double Penalty = 1e12;
            public readonly SolverInput Input;
            public readonly Dictionary<int, int> JointIndex = new Dictionary<int, int>();
            public readonly int N;
            public readonly int[][] ElementJoints;
            public readonly double[] SoilStiffness, SpringStiffness, PileStiffness;
            public readonly bool[][] Restrained;
            public readonly List<Plate> Plates = new List<Plate>();
            public readonly List<double[]> Loads = new List<double[]>(), Solutions = new List<double[]>();
            public readonly List<bool[]> ActiveSoil = new List<bool[]>();
            public readonly List<int> Iterations = new List<int>();

            public MatModel(SolverInput input)
            {
                this.Input = input;
                foreach (var id in input.Joints.Keys) this.JointIndex[id] = this.JointIndex.Count;
                this.N = this.JointIndex.Count;
                this.SoilStiffness = new double[this.N];
                this.SpringStiffness = new double[this.N];
                this.PileStiffness = new double[this.N];
                this.Restrained = new bool[this.N][];
                foreach (var r in input.Restraints)
                {
                    if (this.JointIndex.TryGetValue(r[0], out int j)) this.Restrained[j] = new[] { r[1] == 1, r[2] == 1, r[3] == 1 };
                }

                foreach (var s in input.SpringJoints)
                {
                    if (!this.JointIndex.TryGetValue(s[0], out int j) || s[1] < 1) continue;
                    var value = input.SpringValues[s[1] - 1];
                    if (value[1] == 1) this.PileStiffness[j] += value[0]; else this.SpringStiffness[j] += value[0];
                }

                var points = input.Joints.Values.ToArray();
                this.ElementJoints = new int[input.Elements.Count][];
                for (int e = 0; e < input.Elements.Count; e++)
                {
                    var row = input.Elements[e];
                    // Results list the corners in the reverse of the input order: top right, bottom right,
                    // top left, bottom left.
                    this.ElementJoints[e] = row.Skip(1).Take(4).Reverse().Select(id => this.JointIndex[id]).ToArray();
                    var concrete = row[8] > 0 ? input.Concretes[row[8] - 1] : new[] { 4, 3605, 0.2, 150, 1 };
                    double thickness = input.Thicknesses[row[7] - 1];
                    var plate = new Plate(this.ElementJoints[e].Select(j => points[j]).ToArray(), concrete[1] * 144, concrete[2], thickness / 12);
                    plate.Thickness = thickness;
                    plate.UnitWeight = concrete[3] / 1000 * thickness / 12;
                    plate.Soil = row[10] > 0 ? input.Soils[row[10] - 1] : null;
                    plate.Bar = row[9] > 0 ? input.Bars[row[9] - 1] : new[] { 60.0, 29000 };
                    plate.SurfaceLoadIndices = row.Skip(12).ToArray();
                    this.Plates.Add(plate);
                    if (plate.Soil != null)
                    {
                        foreach (int j in this.ElementJoints[e]) this.SoilStiffness[j] += plate.Soil[0] * plate.Area / 4;
                    }
                }
            }

            public void SolveAll(Action<string> say)
            {
                for (int c = 0; c < this.Input.Combinations.Count; c++)
                {
                    var load = this.BuildLoad(this.Input.Combinations[c]);
                    var active = this.SoilStiffness.Select(k => k > 0).ToArray();
                    double[] u = null;
                    int iteration = 0;
                    bool changed = true;
                    while (changed && iteration < this.Input.MaxIterations)
                    {
                        iteration++;
                        u = this.Solve(load, active);
                        if (u == null)
                        {
                            say("Unstable structure detected in load combination " + (c + 1) + ".");
                            u = new double[3 * this.N];
                            break;
                        }

                        changed = false;
                        for (int j = 0; j < this.N; j++)
                        {
                            // Soil takes no tension: it lets go where the mat lifts past the limit.
                            bool lift = -u[3 * j] * 12 > this.Input.UpliftLimit;
                            if (active[j] && lift) { active[j] = false; changed = true; }
                        }
                    }

                    if (changed)
                    {
                        say("Number of iterations exceeded in load combination " + (c + 1) + ".");
                    }

                    if (this.Input.CombinationTypes[c] == 1 && this.Input.MaxDisplacement > 0 && Enumerable.Range(0, this.N).Any(j => Math.Abs(u[3 * j] * 12) > this.Input.MaxDisplacement))
                    {
                        say("Exceeded maximum allowed service displacement in load combination " + (c + 1) + ".");
                    }

                    say(string.Format(CultureInfo.InvariantCulture, "Load combination {0}: {1} iteration(s).", c + 1, iteration));
                    this.Loads.Add(load);
                    this.Solutions.Add(u);
                    this.ActiveSoil.Add(active);
                    this.Iterations.Add(iteration);
                }
            }

            private double[] BuildLoad(double[] coefficients)
            {
                var f = new double[3 * this.N];
                var input = this.Input;
                foreach (var row in input.JointLoads)
                {
                    if (!this.JointIndex.TryGetValue(row[0], out int j)) continue;
                    for (int lc = 0; lc < 26; lc++)
                    {
                        if (row[1 + lc] < 1 || coefficients[lc] == 0) continue;
                        var v = input.PointLoadValues[input.PointOffsets[lc] + row[1 + lc] - 1];
                        for (int k = 0; k < 3; k++) f[3 * j + k] += coefficients[lc] * v[k];
                    }
                }

                for (int e = 0; e < this.Plates.Count; e++)
                {
                    var plate = this.Plates[e];
                    double q = input.SelfWeight ? coefficients[0] * plate.UnitWeight : 0;
                    for (int lc = 0; lc < 26; lc++)
                    {
                        int index = plate.SurfaceLoadIndices[lc];
                        if (index > 0) q += coefficients[lc] * input.SurfaceLoadValues[input.SurfaceOffsets[lc] + index - 1] / 1000;
                    }

                    foreach (int j in this.ElementJoints[e]) f[3 * j] += q * plate.Area / 4;
                }

                return f;
            }

            private double[] Solve(double[] load, bool[] activeSoil)
            {
                int n = 3 * this.N;
                int band = 3;
                foreach (var joints in this.ElementJoints) band = Math.Max(band, 3 * (joints.Max() - joints.Min()) + 3);
                var k = new double[n, band];
                for (int e = 0; e < this.Plates.Count; e++)
                {
                    var ke = this.Plates[e].Stiffness;
                    var joints = this.ElementJoints[e];
                    for (int a = 0; a < 12; a++)
                    {
                        for (int b = 0; b < 12; b++)
                        {
                            int r = 3 * joints[a / 3] + a % 3, c = 3 * joints[b / 3] + b % 3;
                            if (c >= r) k[r, c - r] += ke[a, b];
                        }
                    }
                }

                for (int j = 0; j < this.N; j++)
                {
                    k[3 * j, 0] += (activeSoil[j] ? this.SoilStiffness[j] : 0) + this.SpringStiffness[j] + this.PileStiffness[j];
                    for (int d = 0; d < 3; d++)
                    {
                        if (this.Restrained[j] != null && this.Restrained[j][d]) k[3 * j + d, 0] += Penalty;
                    }
                }

                // Banded LDL^T factorisation of the symmetric matrix, then the two substitutions.
                for (int i = 0; i < n; i++)
                {
                    if (!(k[i, 0] > 1e-9)) return null;
                    for (int c = 1; c < band && i + c < n; c++)
                    {
                        double factor = k[i, c] / k[i, 0];
                        if (factor == 0) continue;
                        for (int c2 = c; c2 < band && i + c2 < n; c2++) k[i + c, c2 - c] -= factor * k[i, c2];
                    }
                }

                var u = (double[])load.Clone();
                for (int i = 0; i < n; i++)
                {
                    for (int c = 1; c < band && i + c < n; c++) u[i + c] -= k[i, c] / k[i, 0] * u[i];
                }

                for (int i = n - 1; i >= 0; i--)
                {
                    double s = u[i] / k[i, 0];
                    for (int c = 1; c < band && i + c < n; c++) s -= k[i, c] / k[i, 0] * u[i + c];
                    u[i] = s;
                }

                return u;
            }

            /// <summary>Soil, spring, pile and restraint reactions of joint j (Fz, Mx, My).</summary>
            public double[] Reaction(int c, int j, int kind)
            {
                var u = this.Solutions[c];
                switch (kind)
                {
                    case 0: return new[] { this.ActiveSoil[c][j] ? this.SoilStiffness[j] * u[3 * j] : 0, 0, 0 };
                    case 1: return new[] { this.SpringStiffness[j] * u[3 * j], 0, 0 };
                    case 2: return new[] { this.PileStiffness[j] * u[3 * j], 0, 0 };
                    case 3: return Enumerable.Range(0, 3).Select(d => this.Restrained[j] != null && this.Restrained[j][d] ? Penalty * u[3 * j + d] : 0).ToArray();
                    default: return new double[3];
                }
            }

            /// <summary>Mxx, Myy, Mxy, Mr1, Mr2, angle (kip-ft/ft, degrees) at corner a of element e.</summary>
            public double[] Moments(int c, int e, int a)
            {
                var ue = new double[12];
                for (int i = 0; i < 12; i++) ue[i] = this.Solutions[c][3 * this.ElementJoints[e][i / 3] + i % 3];
                var m = this.Plates[e].Moments(ue, a);
                double mean = (m[0] + m[1]) / 2, radius = Math.Sqrt((m[0] - m[1]) * (m[0] - m[1]) / 4 + m[2] * m[2]);
                return new[] { m[0], m[1], m[2], mean + radius, mean - radius, 0.5 * Math.Atan2(2 * m[2], m[0] - m[1]) * 180 / Math.PI };
            }
        }

        /// <summary>
        /// Rectangular bending element with the 12-term polynomial
        /// 1, x, y, x², xy, y², x³, x²y, xy², y³, x³y, xy³ (no twisting constraint between elements).
        /// </summary>
        private sealed class Plate
        {
            public readonly double[,] Stiffness = new double[12, 12];
            public readonly double Area, D, Nu;
            public double Thickness, UnitWeight;
            public double[] Soil, Bar;
            public int[] SurfaceLoadIndices;
            private readonly double[,] inverse;
            private readonly double[][] corners;
            private readonly double cx, cy;

            public Plate(double[][] points, double modulus, double nu, double thickness)
            {
                this.cx = points.Average(p => p[0]);
                this.cy = points.Average(p => p[1]);
                this.corners = points.Select(p => new[] { p[0] - this.cx, p[1] - this.cy }).ToArray();
                double a = points.Max(p => p[0]) - points.Min(p => p[0]), b = points.Max(p => p[1]) - points.Min(p => p[1]);
                this.Area = a * b;
                this.Nu = nu;
                this.D = modulus * thickness * thickness * thickness / (12 * (1 - nu * nu));
                var c = new double[12, 12];
                for (int n = 0; n < 4; n++)
                {
                    double x = this.corners[n][0], y = this.corners[n][1];
                    var w = Terms(x, y);
                    var wx = DerivX(x, y);
                    var wy = DerivY(x, y);
                    for (int t = 0; t < 12; t++)
                    {
                        c[3 * n, t] = w[t];
                        c[3 * n + 1, t] = wy[t];
                        c[3 * n + 2, t] = -wx[t];
                    }
                }

                this.inverse = Invert(c);
                double[] g = { -Math.Sqrt(0.6), 0, Math.Sqrt(0.6) }, gw = { 5.0 / 9, 8.0 / 9, 5.0 / 9 };
                var kc = new double[12, 12];
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        double x = g[i] * a / 2, y = g[j] * b / 2, weight = gw[i] * gw[j] * a * b / 4;
                        var k = Curvatures(x, y);
                        for (int p = 0; p < 12; p++)
                        {
                            for (int q = 0; q < 12; q++)
                            {
                                kc[p, q] += weight * this.D * (k[0][p] * k[0][q] + k[1][p] * k[1][q] + nu * (k[0][p] * k[1][q] + k[1][p] * k[0][q]) + (1 - nu) / 2 * k[2][p] * k[2][q]);
                            }
                        }
                    }
                }

                // K = C^-T Kc C^-1 takes the stiffness from polynomial terms to joint freedoms.
                for (int p = 0; p < 12; p++)
                {
                    for (int q = 0; q < 12; q++)
                    {
                        double s = 0;
                        for (int r = 0; r < 12; r++)
                        {
                            for (int t = 0; t < 12; t++) s += this.inverse[r, p] * kc[r, t] * this.inverse[t, q];
                        }

                        this.Stiffness[p, q] = s;
                    }
                }
            }

            public double[] Moments(double[] ue, int corner)
            {
                var coefficients = new double[12];
                for (int t = 0; t < 12; t++)
                {
                    for (int i = 0; i < 12; i++) coefficients[t] += this.inverse[t, i] * ue[i];
                }

                var k = Curvatures(this.corners[corner][0], this.corners[corner][1]);
                double kx = 0, ky = 0, kxy = 0;
                for (int t = 0; t < 12; t++)
                {
                    kx += k[0][t] * coefficients[t];
                    ky += k[1][t] * coefficients[t];
                    kxy += k[2][t] * coefficients[t];
                }

                return new[] { -this.D * (kx + this.Nu * ky), -this.D * (ky + this.Nu * kx), -this.D * (1 - this.Nu) / 2 * kxy };
            }

            private static double[] Terms(double x, double y) => new[] { 1, x, y, x * x, x * y, y * y, x * x * x, x * x * y, x * y * y, y * y * y, x * x * x * y, x * y * y * y };

            private static double[] DerivX(double x, double y) => new[] { 0, 1, 0, 2 * x, y, 0, 3 * x * x, 2 * x * y, y * y, 0, 3 * x * x * y, y * y * y };

            private static double[] DerivY(double x, double y) => new[] { 0, 0, 1, 0, x, 2 * y, 0, x * x, 2 * x * y, 3 * y * y, x * x * x, 3 * x * y * y };

            /// <summary>w,xx, w,yy and 2 w,xy of each term.</summary>
            private static double[][] Curvatures(double x, double y) => new[]
            {
                new double[] { 0, 0, 0, 2, 0, 0, 6 * x, 2 * y, 0, 0, 6 * x * y, 0 },
                new double[] { 0, 0, 0, 0, 0, 2, 0, 0, 2 * x, 6 * y, 0, 6 * x * y },
                new double[] { 0, 0, 0, 0, 2, 0, 0, 4 * x, 4 * y, 0, 6 * x * x, 6 * y * y },
            };

            private static double[,] Invert(double[,] m)
            {
                int n = m.GetLength(0);
                var a = (double[,])m.Clone();
                var inv = new double[n, n];
                for (int i = 0; i < n; i++) inv[i, i] = 1;
                for (int col = 0; col < n; col++)
                {
                    int pivot = col;
                    for (int r = col + 1; r < n; r++) if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
                    if (Math.Abs(a[pivot, col]) < 1e-14) throw new InvalidOperationException("Degenerate element.");
                    for (int t = 0; t < n; t++)
                    {
                        (a[col, t], a[pivot, t]) = (a[pivot, t], a[col, t]);
                        (inv[col, t], inv[pivot, t]) = (inv[pivot, t], inv[col, t]);
                    }

                    double d = a[col, col];
                    for (int t = 0; t < n; t++) { a[col, t] /= d; inv[col, t] /= d; }
                    for (int r = 0; r < n; r++)
                    {
                        if (r == col || a[r, col] == 0) continue;
                        double f = a[r, col];
                        for (int t = 0; t < n; t++) { a[r, t] -= f * a[col, t]; inv[r, t] -= f * inv[col, t]; }
                    }
                }

                return inv;
            }
        }
    }
}
