/*
 * Builds the drawing data for one slab contour view on the analysis grid. It reads the grid lines,
 * loads the result grid for the selected layer, contour and type, and builds a ten-entry legend.
 * It then visits each grid cell that holds a slab and turns its four corner values into band
 * indices with GetQuadContoursColor. A cell whose corners share one band becomes a single quad.
 * Otherwise the band boundaries along each edge are tabulated, and the cell is split into coloured
 * polygons. All polygons go through CreateQuadReporter, which maps a band through paletteIndices
 * to a colour and reuses the caller's shared orgSet/ptSet coordinate arrays.
 */
using System;
using Io;
using ReportFormatting;
using Model;
using MeldaZa.CoreAssets.AppManager.Mats.Geometry.Meshing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace ContourDrawing
{
	#region Using Directives
	#endregion

	/// <summary>
	/// Holds no state other than the paletteIndices table, so the same instance can serve repeated
	/// Draw calls.
	/// </summary>
	internal sealed class ContoursDrawingBuilder
	{
		#region Methods
		#region ContoursDrawingBuilder

		#region public
		/// <summary>
		/// Returns ContoursDrawingData.Invalid in four cases: the layer index is outside 0..254,
		/// the grid has fewer than two lines in X or Y, the model has no extent, or the contour
		/// result is missing or not valid. In every other case it returns filled drawing data.
		/// </summary>
		public ContoursDrawingData Draw(SolverInterop interop, SolverInteropContext context, ContoursDrawingParameters parameters)
		{
			short selectedLayerIndex = parameters.Selected;
			// These are narrowing casts to short, so any value outside the short range wraps
			// instead of failing.
			short selectedContourIndex = (short)parameters.SubSelection;
			short selectedTypeIndex = (short)parameters.SelectionType;
			// 254 is the top of the accepted range. Negative layer indexes stop here, before any
			// grid or result access.
			if (selectedLayerIndex < 0 || selectedLayerIndex > 254)
				return ContoursDrawingData.Invalid;
			ContoursDrawingData drawingData = new ContoursDrawingData(parameters);
			var analSys = context.Analytical;
			var analLines = analSys.Lines;
			Float3Pair extents = new Float3Pair();

			int colorIndex = 128;
			bool unit = context.Input.ModelInfo.UnitSystem == MeldaZa.CoreAssets.Units.UnitSystem.SIMetric;
			int xCount = analSys.Lines.CountX;
			int yCount = analSys.Lines.CountY;
			// A cell spans two adjacent lines, and the last line is read just below, so fewer than
			// two lines in either direction leaves no cell to draw.
			if (xCount < 2 || yCount < 2)
				return ContoursDrawingData.Invalid;

			// The extents come from the first and last grid line entries in each direction.
			extents.SecondVector[0] = (float)analSys.Lines.LinesX[xCount - 1];
			extents.FirstVector[0] = (float)analSys.Lines.LinesX[0];
			extents.SecondVector[1] = (float)analSys.Lines.LinesY[yCount - 1];
			extents.FirstVector[1] = (float)analSys.Lines.LinesY[0];
			if (selectedLayerIndex != -1)
				extents.SecondVector[2] = (extents.SecondVector[0] + extents.SecondVector[1] - extents.FirstVector[0] - extents.FirstVector[1]) / 20.0f;
			extents.FirstVector[2] = 0.0f;

			float largestExtent, yExtent;
			largestExtent = extents.SecondVector[0] - extents.FirstVector[0];
			yExtent = extents.SecondVector[1] - extents.FirstVector[1];
			float cr3, hatchHeight;
			cr3 = extents.SecondVector[2] - extents.FirstVector[2];

			// largestExtent becomes the biggest of the X, Y and Z spans. Its only use is the zero
			// check below.
			if (largestExtent < yExtent) largestExtent = yExtent;
			if (largestExtent < cr3) largestExtent = cr3;
			// hatchHeight is a twentieth of the Z span and is floored at 0.015 below. A Z span of
			// 0.8 gives 0.04, while a Z span of 0.2 gives 0.01 and is raised to 0.015.
			hatchHeight = cr3 / 20.0f;
			if (largestExtent == 0)
				return ContoursDrawingData.Invalid;

			if (hatchHeight < 0.015f)
				hatchHeight = 0.015f;

			MatResult result = null;
			float[] orgSet = new float[4];
			float[] ptSet = new float[4];

			ResultContourFileInterop rcFile = new ResultContourFileInterop(interop.SolverFiles);
			ResultGrid contours;
			// Type 0 passes the layer index before the contour index; every other type passes them
			// in the opposite order.
			if (selectedTypeIndex == 0)
				contours = rcFile.LoadContour(context.Input, selectedLayerIndex, selectedContourIndex, selectedTypeIndex);
			else
				contours = rcFile.LoadContour(context.Input, selectedContourIndex, selectedLayerIndex, selectedTypeIndex);
			// This first result is only a presence check. Inside the cell loop, result is reloaded
			// per drawn element.
			result = contours?.GetResult(0);
			if (result != null && contours.Valid)
			{
				int i;
				float minValue = 1e6f;
				float bandWidth = 0;
				float maxValue = -1e6f;
				for (i = 0; i != yCount - 1; i++)
				{
					int j;
					for (j = 0; j != xCount - 1; j++)
					{
						cr3 = 0;
						if (analSys.GetElementAt(j, i)?.ModelShape?.SlabLabel != null)
							cr3 = 10E-3f;
					}
				}
				// contour_value[2] and [3] are the upper and lower ends of the contour range.
				maxValue = contours.contour_value[2];
				minValue = contours.contour_value[3];
				// bandWidth ends up as a tenth of the absolute range. For a range of 0 to 50 that is
				// 5, and it is used as the band width in the single-colour fallback at the end of a
				// cell.
				if (maxValue > minValue)
				{
					bandWidth = (maxValue - minValue) / 10;
				}
				else
				{
					bandWidth = (minValue - maxValue) / 10;
				}

				// The factor scales only the legend text. Band indices and cell colours are
				// computed on the unscaled contour values.
				float scale = ContoursDrawingEngineHelper.GetUnitConversionFactor(drawingData, context, selectedTypeIndex, selectedLayerIndex, selectedContourIndex, minValue, maxValue);
				// The legend is listed from the top band down. Entry i shows band 9 - i with its
				// lower bound at minValue + range * (9 - i) / 9. For minValue 0 and upper 90, the
				// entries read 90, 80, ... 0, each multiplied by the unit scale.
				for (i = 0; i != 10; i++)
				{
					ContourLegendItem legendItem = new ContourLegendItem
					{
						Color = PaletteColors.Colors[paletteIndices[9 - i]],
						MinText = NumberFormatter.Format((minValue + (maxValue - minValue) * (9 - i) / 9.0f) * scale, NativeNumberFormat.F10_3)
					};
					drawingData.LegendItems.Add(legendItem);
				}
				// elementCount picks the next result record. It advances only for cells that are
				// drawn, in row-major order (i outer, j inner), so the records must be in that
				// same order of slab cells.
				int elementCount = 0;
				bool anyFailure = false;
				bool anyExceedSolimit = false;
				// The loops run one past the last cell in each direction. The extra row and column
				// are flagged as skip and never drawn, because cell (j, i) needs lines j + 1 and i
				// + 1.
				for (i = 0; i < yCount; i++)
				{
					int j;
					for (j = 0; j < xCount; j++)
					{
						int[] sets = new int[4];
						int mcol = 0;
						cr3 = 0;
						float[] x = new float[2];
						float[] y = new float[2];
						bool skip = i == yCount - 1 || j == xCount - 1;
						MeshElement mesh = analSys.GetElementAt(j, i);
						if (skip == false)
						{
							if (mesh != null)
							{
								if (mesh.ModelShape?.SlabLabel != null)
								{
									cr3 = 10E-3f;
								}
							}
						}
						else
							mesh = null;
						// A cell without a slab label is left blank and does not use up a result
						// record.
						if (skip || cr3 <= 0)
							continue;
						result = contours.GetResult(elementCount);
						// noSoil and exceedsStress only apply to the type, layer and contour
						// combinations that the helper methods below test; for all other
						// selections both are false.
						bool noSoil = HasNoSoilDefined(context, mesh, selectedTypeIndex, selectedContourIndex, selectedLayerIndex);
						bool exceedsStress = IsSoilPressureExceeded(interop, context, mesh.Id, selectedTypeIndex, selectedContourIndex, selectedLayerIndex, result.Prop);
						// Unlike the pressure check, which uses the mesh Id, the spring failure
						// check gets the running element counter as its address.
						bool failed = ShouldMarkSlabLocation(interop, context, elementCount, selectedTypeIndex, selectedLayerIndex);
						// A failed or overstressed cell gets three parallel diagonals: one corner
						// to corner and two through the edge midpoints, all at height hatchHeight.
						if (failed || exceedsStress)
						{
							// 128 is used as a palette index directly, not through paletteIndices.
							int errorColor = 128;
							drawingData.Lines.Add(new ColoredSegment(new Point3D(analLines.LinesX[j], analLines.LinesY[i], hatchHeight),
								new Point3D(analLines.LinesX[j + 1], analLines.LinesY[i + 1], hatchHeight),
								PaletteColors.Colors[errorColor], mesh));
							drawingData.Lines.Add(new ColoredSegment(new Point3D((analLines.LinesX[j] + analLines.LinesX[j + 1]) * 0.5, analLines.LinesY[i], hatchHeight),
								new Point3D(analLines.LinesX[j + 1], (analLines.LinesY[i] + analLines.LinesY[i + 1]) * 0.5, hatchHeight),
								PaletteColors.Colors[errorColor], mesh));
							drawingData.Lines.Add(new ColoredSegment(new Point3D(analLines.LinesX[j], (analLines.LinesY[i] + analLines.LinesY[i + 1]) * 0.5, hatchHeight),
								new Point3D((analLines.LinesX[j] + analLines.LinesX[j + 1]) * 0.5, analLines.LinesY[i + 1], hatchHeight),
								PaletteColors.Colors[errorColor], mesh));
						}
						if (failed)
						{
							// Each warning is added at most once per Draw call, however many cells
							// trigger it.
							if (anyFailure == false)
							{
								drawingData.Warnings.Add((OutputMessage)"Steel design results are incomplete.\nFailed locations are marked with diagonal pattern.");
								anyFailure = true;
							}
						}
						if (exceedsStress)
						{
							if (anyExceedSolimit == false)
							{
								drawingData.Warnings.Add((OutputMessage)"Elements where allowable soil pressure is exceeded\nare marked with diagonal pattern.");
								anyExceedSolimit = true;
							}
						}
						if (failed || noSoil)
						{
							// 243 is clamped to 10 by the loop below, so the cell takes the
							// uniform path and is drawn with paletteIndices[10], which is 243.
							sets[0] = 243;
							sets[1] = sets[0];
							sets[2] = sets[0];
							sets[3] = sets[0];
						}
						else
						{
							// The corners are laid out as sets[0] at (x0, y0), sets[1] at (x1,
							// y0), sets[2] at (x1, y1) and sets[3] at (x0, y1). They are read from
							// result.Prop at indexes 3, 1, 0 and 2 in that order.
							sets[0] = GetQuadContoursColor(context, contours.contour_value, result.Prop[3], selectedTypeIndex, selectedLayerIndex);
							sets[1] = GetQuadContoursColor(context, contours.contour_value, result.Prop[1], selectedTypeIndex, selectedLayerIndex);
							sets[2] = GetQuadContoursColor(context, contours.contour_value, result.Prop[0], selectedTypeIndex, selectedLayerIndex);
							sets[3] = GetQuadContoursColor(context, contours.contour_value, result.Prop[2], selectedTypeIndex, selectedLayerIndex);
						}
						elementCount++;
						// This caps every corner band at 10 and leaves the lowest corner band in
						// colorIndex.
						for (int k = 0; k < 4; k++)
						{
							if (sets[k] > 10)
								sets[k] = 10;
							if (k == 0)
								colorIndex = sets[k];
							else
								if (sets[k] < colorIndex)
								colorIndex = sets[k];
						}
						x[0] = (float)analLines.LinesX[j];
						x[1] = (float)analLines.LinesX[j + 1];
						y[0] = (float)analLines.LinesY[i];
						y[1] = (float)analLines.LinesY[i + 1];
						float q;
						float w;
						// When all four corners share a band, one quad is drawn with corners
						// (x0,y0), (x1,y0), (x1,y1), (x0,y1), written into the shared orgSet/ptSet
						// arrays.
						if (sets[0] == sets[1] && sets[0] == sets[2] && sets[0] == sets[3])
						{
							q = (float)analLines.LinesX[j];
							w = (float)analLines.LinesY[i + 1];
							orgSet[0] = orgSet[3] = q;
							ptSet[2] = ptSet[3] = w;
							w = (float)analLines.LinesY[i];
							ptSet[0] = ptSet[1] = w;
							q = (float)analLines.LinesX[j + 1];
							orgSet[1] = orgSet[2] = q;
							CreateQuadReporter(drawingData, 4, sets[0], orgSet, ptSet);
						}
						else
						{
							// Each table holds rows of (position along the edge, band). abcl
							// covers the y[0] edge, arc the y[1] edge, box the x0 edge and btn the
							// x1 edge. 20 rows leave room for the at most 11 band steps plus a
							// closing row.
							float[][] abcl = ArrayFactory.CreateFloatGrid(20, 2);
							float[][] arc = ArrayFactory.CreateFloatGrid(20, 2);
							float[][] box = ArrayFactory.CreateFloatGrid(20, 2);
							float[][] btn = ArrayFactory.CreateFloatGrid(20, 2);
							int col = 0;
							int cts = 0;
							int end = 0;
							int elg = 0;
							// The edge length is split into one step per band crossed plus one,
							// with the sign following the band direction. For x from 0 to 6 and
							// corner bands 2 to 4, the step is 6 / 3 = 2, giving rows (0,2),
							// (2,3), (4,4) and then the closing row (6,4).
							float scaler = (x[1] - x[0]) / ((sets[1] - sets[0]) > 0 ? (sets[1] - sets[0] + 1) : (sets[1] - sets[0] - 1));
							q = x[0];
							int ind = 0;
							int bend = 0;
							int cu = ind;
							// The 0.0001 margin keeps rounding from adding an extra row just
							// before the edge end. Equal end bands give a denominator of -1, so a
							// single row is written.
							while (q < x[1] - 0.0001f)
							{
								abcl[bend][0] = q;
								abcl[bend][1] = (float)sets[0] - cu;
								if (scaler < 0)
								{
									q -= scaler;
									cu++;
								}
								else
								{
									q += scaler;
									cu--;
								}
								bend++;
							}
							// The magnitude of col is the number of filled rows including the
							// closing row; in the example above it is 4. The sign is negative when
							// bands rise along the edge and positive when they fall.
							col = (cu > 0 ? cu + 1 : cu - 1);
							// The closing row pins the edge end to the end corner's own band, so
							// the last strip ends exactly at x[1].
							abcl[bend][0] = x[1];
							abcl[bend][1] = sets[1];
							// This repeats the same stepping for the y[1] edge, from sets[3] at x0
							// to sets[2] at x1. The row count and direction go into cts.
							scaler = (x[1] - x[0]) / ((sets[2] - sets[3]) > 0 ? (sets[2] - sets[3] + 1) : (sets[2] - sets[3] - 1));
							q = x[0];
							ind = 0;
							bend = 0;
							cu = ind;
							while (q < x[1] - 0.0001f)
							{
								arc[bend][0] = q;
								arc[bend][1] = (float)sets[3] - cu;
								if (scaler < 0)
								{
									q -= scaler;
									cu++;
								}
								else
								{
									q += scaler;
									cu--;
								}
								bend++;
							}
							cts = (cu > 0 ? cu + 1 : cu - 1);
							arc[bend][0] = x[1];
							arc[bend][1] = sets[2];
							// This repeats the stepping along the x0 edge, from sets[0] at y0 to
							// sets[3] at y1. The row count and direction go into end.
							scaler = (y[1] - y[0]) / ((sets[3] - sets[0]) > 0 ? (sets[3] - sets[0] + 1) : (sets[3] - sets[0] - 1));
							q = y[0];
							ind = 0;
							bend = 0;
							cu = ind;
							while (q < y[1] - 0.0001f)
							{
								box[bend][0] = q;
								box[bend][1] = (float)sets[0] - cu;
								if (scaler < 0)
								{
									q -= scaler;
									cu++;
								}
								else
								{
									q += scaler;
									cu--;
								}
								bend++;
							}
							end = (cu > 0 ? cu + 1 : cu - 1);
							box[bend][0] = y[1];
							box[bend][1] = sets[3];
							// This repeats the stepping along the x1 edge, from sets[1] at y0 to
							// sets[2] at y1. The row count and direction go into elg.
							scaler = (y[1] - y[0]) / ((sets[2] - sets[1]) > 0 ? (sets[2] - sets[1] + 1) : (sets[2] - sets[1] - 1));
							q = y[0];
							ind = 0;
							bend = 0;
							cu = ind;
							while (q < y[1] - 0.0001f)
							{
								btn[bend][0] = q;
								btn[bend][1] = (float)sets[1] - cu;
								if (scaler < 0)
								{
									q -= scaler;
									cu++;
								}
								else
								{
									q += scaler;
									cu--;
								}
								bend++;
							}
							elg = (cu > 0 ? cu + 1 : cu - 1);
							btn[bend][0] = y[1];
							btn[bend][1] = sets[2];
							int settedx = 0;
							int setter = 0;
							int setype = 0;
							int cSet = 0;
							// setter ends as the first corner with the highest band, and setype as
							// the first corner with the lowest band. The sentinel below is simply
							// larger than any band.
							for (int wd = 0; wd < 4; wd++)
							{
								if (cSet < sets[wd])
								{
									setter = wd;
									cSet = sets[wd];
								}
							}
							cSet = 134217727;
							for (int wd = 0; wd < 4; wd++)
							{
								if (cSet > sets[wd])
								{
									setype = wd;
									cSet = sets[wd];
								}
							}
							// Fixed corner choices override the highest and lowest corners for
							// recognised patterns. For opposite corners equal, for an edge pair
							// equal, or for one diagonal pair wholly above the other, they pick
							// which corner passes below will run.
							if (sets[0] == sets[2] && sets[1] == sets[3])
							{
								if (sets[0] < sets[1])
								{
									setter = 0;
									setype = 2;
								}
								else
								{
									setter = 1;
									setype = 3;
								}
							}
							else
							{
								if (sets[0] == sets[2] && sets[1] != sets[2] && sets[3] != sets[2])
								{
									setter = 1;
									setype = 3;
								}
								else
									if (sets[0] == sets[1] && sets[2] == sets[3])
								{
									if (sets[0] < sets[1])
									{
										setter = 0;
										setype = 1;
									}
									else
									{
										setter = 1;
										setype = 0;
									}
								}
								else
									if (Math.Min(sets[0], sets[2]) > Math.Max(sets[1], sets[3]))
								{
									setter = 0;
									setype = 2;
								}
								else
									if ((sets[0] == sets[1] && sets[0] == sets[2]) || (sets[0] == sets[3] && sets[0] == sets[2]))
								{
									if (sets[3] < sets[1])
									{
										setter = 3;
										setype = 1;
									}
									else
									{
										setter = 1;
										setype = 3;
									}
								}
								else
									if ((sets[3] == sets[0] && sets[3] == sets[1]) || (sets[3] == sets[2] && sets[3] == sets[1]))
								{
									if (sets[0] < sets[2])
									{
										setter = 0;
										setype = 2;
									}
									else
									{
										setter = 2;
										setype = 0;
									}
								}
								else
									if (Math.Max(sets[0], sets[2]) < Math.Min(sets[1], sets[3]))
								{
									setter = 1;
									setype = 3;
								}
							}
							bool hasDominant = false;
							bool geom = false;
							// geom marks a saddle, where one diagonal pair's bands all lie below
							// the other pair's. Corners {2,5,3,6} qualify, since max(2,3) = 3 is
							// below min(5,6) = 5.
							if (Math.Max(sets[0], sets[2]) < Math.Min(sets[1], sets[3]) || Math.Max(sets[1], sets[3]) < Math.Min(sets[0], sets[2]))
								geom = true;
							else
								geom = false;
							int s = -1;
							float d = 0;
							float ad = 0;
							int cse;
							int score;
							// For a saddle, the loop searches each band 0..9 for the dominant
							// band. A band counts only if it has rows on all four edges. Its score
							// is the summed length of those rows, and the band with the largest
							// total becomes s.
							if (geom == true)
							{
								cse = 0;
								score = col * ((col > 0) ? 1 : -1);
								int cwer = end * ((end > 0) ? 1 : -1);
								int cabs = cts * ((cts > 0) ? 1 : -1);
								int cell = elg * ((elg > 0) ? 1 : -1);
								float span = 0;
								for (int wd = 0; wd < 10; wd++)
								{
									cse = 0;
									int xb = 0;
									ad = 0;
									span = 0;
									for (bend = 0; bend < score - 1; bend++)
									{
										if ((int)abcl[bend][1] == wd)
										{
											xb++;
											span += abcl[bend + 1][0] - abcl[bend][0];
										}
									}
									if (xb != 0)
									{
										cse += xb;
										ad += span;
										xb = 0;
										span = 0;
										for (bend = 0; bend < cabs - 1; bend++)
										{
											if ((int)arc[bend][1] == wd)
											{
												xb++;
												span += arc[bend + 1][0] - arc[bend][0];
											}
										}
										if (xb != 0)
										{
											cse += xb;
											ad += span;
											xb = 0;
											span = 0;
											for (bend = 0; bend < cwer - 1; bend++)
											{
												if ((int)box[bend][1] == wd)
												{
													xb++;
													span += box[bend + 1][0] - box[bend][0];
												}
											}
											if (xb != 0)
											{
												cse += xb;
												ad += span;
												xb = 0;
												span = 0;
												for (bend = 0; bend < cell - 1; bend++)
												{
													if ((int)btn[bend][1] == wd)
													{
														xb++;
														span += btn[bend + 1][0] - btn[bend][0];
													}
												}
												if (xb != 0)
												{
													cse += xb;
													ad += span;
													if (ad > d)
													{
														d = ad;
														s = wd;
													}
												}
											}
										}
									}
								}
								if (s >= 0)
									hasDominant = true;
							}
							int ovw, wwdth, ovh, hht;
							// With a dominant band, strips are laid in from each corner inward
							// until the dominant band's rows are reached. The dominant band is
							// then drawn last as one polygon.
							if (hasDominant)
							{
								settedx = 1;
								ovw = col * ((col > 0) ? 1 : -1);
								wwdth = end * ((end > 0) ? 1 : -1);
								cSet = 0;
								for (score = 0; score < ovw - 2; score++)
								{
									if ((s == ((int)abcl[score][1])) || (((score + 1) >= wwdth)))
										break;
									orgSet[2] = orgSet[3] = abcl[0][0];
									ptSet[2] = box[score + 1][0];
									ptSet[3] = box[score][0];
									orgSet[1] = abcl[score + 1][0];
									orgSet[0] = abcl[score][0];
									ptSet[0] = ptSet[1] = box[0][0];
									// The first strip at a corner is a triangle (3 points) and
									// later strips are quads. The shared arrays are rewritten
									// before every call.
									CreateQuadReporter(drawingData, score == 0 ? 3 : 4, (int)abcl[score][1], orgSet, ptSet);
								}
								wwdth = elg * ((elg > 0) ? 1 : -1);
								for (score = 0; score < wwdth - 2; score++)
								{
									if ((s == ((int)btn[score][1])) || ((score + 1) >= ovw))
										break;
									ptSet[2] = ptSet[3] = btn[0][0];
									orgSet[2] = abcl[ovw - score - 2][0];
									orgSet[3] = abcl[ovw - score - 1][0];
									ptSet[1] = btn[score + 1][0];
									ptSet[0] = btn[score][0];
									orgSet[0] = orgSet[1] = abcl[ovw - 1][0];
									CreateQuadReporter(drawingData, score == 0 ? 3 : 4, (int)btn[score][1], orgSet, ptSet);
								}
								ovw = cts * ((cts > 0) ? 1 : -1);
								for (score = 0; score < ovw - 2; score++)
								{
									if ((s == ((int)arc[(ovw - score - 1)][1])) || ((score + 1) >= wwdth))
										break;
									ptSet[0] = ptSet[1] = btn[wwdth - 1][0];
									orgSet[0] = arc[(ovw - score - 1)][0];
									orgSet[1] = arc[(ovw - score - 2)][0];
									ptSet[2] = btn[wwdth - score - 2][0];
									ptSet[3] = btn[wwdth - score - 1][0];
									orgSet[2] = orgSet[3] = arc[(ovw - 1)][0];
									CreateQuadReporter(drawingData, score == 0 ? 3 : 4, (int)arc[(ovw - score - 2)][1], orgSet, ptSet);
								}
								wwdth = end * ((end > 0) ? 1 : -1);
								for (score = 0; score < wwdth - 2; score++)
								{
									if ((s == ((int)box[wwdth - score - 2][1])) || ((score + 1) >= ovw))
										break;
									orgSet[0] = orgSet[1] = arc[0][0];
									ptSet[0] = box[wwdth - score - 1][0];
									ptSet[1] = box[wwdth - score - 2][0];
									orgSet[2] = arc[score + 1][0];
									orgSet[3] = arc[score][0];
									ptSet[2] = ptSet[3] = box[(wwdth - 1)][0];
									CreateQuadReporter(drawingData, score == 0 ? 3 : 4, (int)box[wwdth - score - 2][1], orgSet, ptSet);
								}
								// This gathers the dominant band's edge stretches in order around
								// the cell: the y[0] edge left to right, the x1 edge upward, the
								// y[1] edge right to left, then the x0 edge downward. They are
								// gathered into at most 12 points.
								int cnt = 0;
								float[] ax = new float[12];
								float[] ay = new float[12];
								ovw = col * ((col > 0) ? 1 : -1);
								ovh = cts * ((cts > 0) ? 1 : -1);
								wwdth = end * ((end > 0) ? 1 : -1);
								hht = elg * ((elg > 0) ? 1 : -1);
								for (score = 0; score < ovw - 1; score++)
								{
									if (((int)abcl[score][1]) == s)
									{
										ax[cnt] = abcl[score][0];
										ay[cnt] = box[0][0];
										cnt++;
										if (score == ovw - 2 || ((int)abcl[score + 1][1]) != s)
										{
											ax[cnt] = abcl[score + 1][0];
											ay[cnt] = box[0][0];
											cnt++;
										}
									}
								}
								for (score = 0; score < hht - 1; score++)
								{
									if (((int)btn[score][1]) == s)
									{
										ax[cnt] = abcl[ovw - 1][0];
										ay[cnt] = btn[score][0];
										cnt++;
										if (score == hht - 2 || ((int)btn[score + 1][1]) != s)
										{
											ax[cnt] = abcl[ovw - 1][0];
											ay[cnt] = btn[score + 1][0];
											cnt++;
										}
									}
								}
								for (score = 1; score < ovh; score++)
								{
									if (((int)arc[ovh - score - 1][1]) == s)
									{
										if (score == 1)
										{
											ax[cnt] = arc[ovh - score - 1][0];
											ay[cnt] = box[wwdth - 1][0];
											cnt++;
										}
										else
										{
											ax[cnt] = arc[(ovh - score)][0];
											ay[cnt] = box[wwdth - 1][0];
											cnt++;
											ax[cnt] = arc[ovh - score - 1][0];
											ay[cnt] = box[wwdth - 1][0];
											cnt++;
										}
									}
								}
								for (score = 1; score < wwdth; score++)
								{
									if (((int)box[wwdth - score - 1][1]) == s)
									{
										if (score == 1)
										{
											ax[cnt] = abcl[0][0];
											ay[cnt] = box[wwdth - score - 1][0];
											cnt++;
										}
										else
										{
											ax[cnt] = abcl[0][0];
											ay[cnt] = box[wwdth - score][0];
											cnt++;
											ax[cnt] = abcl[0][0];
											ay[cnt] = box[wwdth - score - 1][0];
											cnt++;
										}
									}
								}
								// cnt, not a fixed 4, gives the polygon's point count.
								CreateQuadReporter(drawingData, cnt, s, ax, ay);
							}
							else
							{
								// Without a dominant band, each of four corner passes runs when
								// setter or setype names its corner, or for any saddle. settedx
								// collects bits 1, 2, 4 and 8 from the passes, so a zero value
								// later means no pass ran.
								if (geom || setter == 0 || setype == 0)
								{
									bool sgl = false;
									bool sgr = false;
									settedx = 1;
									ovw = col * ((col > 0) ? 1 : -1);
									wwdth = end * ((end > 0) ? 1 : -1);
									cSet = 0;
									for (score = 0; score < ovw - 1; score++)
									{
										// Once the y[0] edge has more rows than the x0 edge, the
										// far side of each strip moves onto the y[1] edge. A
										// triangle is drawn first where the two edges meet in the
										// same band.
										if (score + 2 > wwdth)
										{
											if ((score + 1) == wwdth && box[wwdth - 1][1] == arc[score - wwdth + 1][1])
											{
												orgSet[1] = arc[score - wwdth + 2][0];
												orgSet[2] = arc[score + 1 - wwdth][0];
												ptSet[2] = ptSet[1] = box[wwdth - 1][0];
												orgSet[0] = abcl[score][0];
												ptSet[0] = box[0][0];
												cSet = 1;
												CreateQuadReporter(drawingData, 3, (int)abcl[score - 1][1], orgSet, ptSet);
											}
											if (score - wwdth + 2 + cSet >= Math.Abs(cts))
												continue;
											if (score - wwdth + 1 + cSet < 0
												|| score - wwdth + 2 + cSet < 0)
												drawingData.Messages.Add((OutputMessage)"Below zero");
											orgSet[2] = arc[score - wwdth + 2 + cSet][0];
											orgSet[3] = arc[score - wwdth + 1 + cSet][0];
											ptSet[2] = ptSet[3] = box[wwdth - 1][0];
											if ((Math.Abs(cts) - 1) == (score - wwdth + 2 + cSet))
												sgr = true;
										}
										else
										{
											orgSet[2] = orgSet[3] = abcl[0][0];
											ptSet[2] = box[score + 1][0];
											ptSet[3] = box[score][0];
										}
										orgSet[1] = abcl[score + 1][0];
										orgSet[0] = abcl[score][0];
										ptSet[0] = ptSet[1] = box[0][0];
										CreateQuadReporter(drawingData, score == 0 ? 3 : 4, (int)abcl[score][1], orgSet, ptSet);
										if ((Math.Abs(col) - 1) == (score + 1))
											sgl = true;
										// Once both the y[1] edge and the y[0] edge are used up,
										// setter and setype become -1 so later passes keyed to
										// them do not run unless geom. Setting wwdth to 0 and ovw
										// to 100 also makes the check below false.
										if (sgr && sgl)
										{
											setter = -1;
											setype = -1;
											ovw = 100;
											wwdth = 0;
										}
									}
									// When the x0 edge has more rows than the y[0] edge, the
									// leftover bands are drawn as strips from the x1 edge across
									// to the x0 edge. score still holds its final value from the
									// loop above.
									if (geom == false && ovw < wwdth)
									{
										int upperLimit = Math.Min(wwdth - score - 1, end * ((end > 0) ? 1 : -1));
										cSet = 0;
										for (score = 0; score < upperLimit; score++)
										{
											if (score == 0 && abcl[ovw - 1][1] == btn[0][1])
											{
												orgSet[0] = orgSet[1] = abcl[ovw - 1][0];
												ptSet[0] = btn[0][0];
												ptSet[1] = btn[1][0];
												orgSet[2] = abcl[0][0];
												ptSet[2] = ptSet[3] = box[ovw - 1][0];
												cSet = 1;
												CreateQuadReporter(drawingData, 3, (int)abcl[ovw - 1][1], orgSet, ptSet);
											}
											if (score + 1 + cSet < Math.Abs(elg))
											{
												orgSet[0] = orgSet[1] = abcl[ovw - 1][0];
												ptSet[0] = btn[score + cSet][0];
												ptSet[1] = btn[score + 1 + cSet][0];
												orgSet[2] = orgSet[3] = abcl[0][0];
												ptSet[2] = box[ovw - 1 + score + cSet][0];
												ptSet[3] = box[ovw - 2 + score + cSet][0];
												CreateQuadReporter(drawingData, 4, (int)btn[score + cSet][1], orgSet, ptSet);
											}
										}
									}
								}
								// This pass starts at corner 2 and walks the y[1] edge from x1
								// back toward x0 together with the x1 edge from y1 downward. Past
								// the end of the x1 edge it continues on the y[0] edge.
								if (geom || setter == 2 || setype == 2)
								{
									settedx += 2;
									ovw = cts * ((cts > 0) ? 1 : -1);
									wwdth = elg * ((elg > 0) ? 1 : -1);
									cSet = 0;
									for (score = 0; score < ovw - 1; score++)
									{
										if (score + 2 > wwdth)
										{
											if ((score + 1) == wwdth && btn[0][1] == abcl[Math.Abs(col) - 1][1])
											{
												orgSet[1] = abcl[Math.Abs(col) - 1][0];
												orgSet[0] = abcl[Math.Abs(col) - 2][0];
												ptSet[0] = ptSet[1] = btn[0][0];
												orgSet[2] = arc[(ovw - score - 1)][0];
												ptSet[2] = btn[(wwdth - 1)][0];
												cSet = -1;
												CreateQuadReporter(drawingData, 3, (int)arc[(ovw - score - 1)][1], orgSet, ptSet);
											}
											if ((Math.Abs(col) - (score + 2 - wwdth - cSet)) <= 0)
												continue;
											orgSet[3] = abcl[(Math.Abs(col) - (score + 2 - wwdth - cSet))][0];
											orgSet[2] = abcl[(Math.Abs(col) - (score + 3 - wwdth - cSet))][0];
											ptSet[2] = ptSet[3] = btn[0][0];
										}
										else
										{
											orgSet[2] = orgSet[3] = arc[(ovw - 1)][0];
											ptSet[2] = btn[wwdth - score - 2][0];
											ptSet[3] = btn[wwdth - score - 1][0];
										}
										orgSet[1] = arc[(ovw - score - 2)][0];
										orgSet[0] = arc[(ovw - score - 1)][0];
										ptSet[0] = ptSet[1] = btn[(wwdth - 1)][0];
										CreateQuadReporter(drawingData, score == 0 ? 3 : 4, (int)arc[(ovw - score - 2)][1], orgSet, ptSet);
									}
									// When the y[1] edge has more rows than the x1 edge, the
									// leftover bands are drawn as strips between the y[0] and y[1]
									// edges, working back from their x1 ends.
									if (geom == false && wwdth < ovw)
									{
										int bottomCount = col * ((col > 0) ? 1 : -1);
										int limit = Math.Min(ovw - score - 1, bottomCount + 1);
										cSet = 0;
										for (score = 0; score < limit; score++)
										{
											if (score == 0 && btn[(wwdth - 1)][1] == abcl[(bottomCount - 2)][1])
											{
												orgSet[0] = abcl[(bottomCount - 1)][0];
												orgSet[1] = abcl[(bottomCount - 2)][0];
												ptSet[2] = btn[(wwdth - 1)][0];
												ptSet[3] = btn[(wwdth - 1)][0];
												orgSet[2] = arc[limit + 1][0];
												ptSet[1] = btn[0][0];
												cSet = 1;
												CreateQuadReporter(drawingData, 3, (int)abcl[bottomCount - 2][1], orgSet, ptSet);
											}
											if ((bottomCount - score - cSet - 2) >= 0)
											{
												orgSet[0] = abcl[(bottomCount - score - cSet - 1)][0];
												orgSet[1] = abcl[(bottomCount - score - cSet - 2)][0];
												ptSet[2] = ptSet[3] = btn[(wwdth - 1)][0];
												orgSet[2] = arc[limit - score - cSet][0];
												orgSet[3] = arc[limit - score - cSet + 1][0];
												ptSet[0] = ptSet[1] = btn[0][0];
												CreateQuadReporter(drawingData, 4, (int)abcl[bottomCount - score - cSet - 2][1], orgSet, ptSet);
											}
										}
									}
								}
								// This pass starts at corner 1 and pairs the x1 edge, taken
								// upward, with the y[0] edge, taken from x1 back toward x0. Once
								// the y[0] edge is used up, it moves onto the x0 edge.
								if (geom || setter == 1 || setype == 1)
								{
									settedx += 4;
									ovw = col * ((col > 0) ? 1 : -1);
									wwdth = elg * ((elg > 0) ? 1 : -1);
									cSet = 0;
									for (score = 0; score < wwdth - 1; score++)
									{
										if (score + 2 > ovw)
										{
											if ((score + 1) == ovw && box[0][1] == abcl[0][1])
											{
												orgSet[0] = abcl[ovw - 1][0];
												ptSet[0] = btn[score][0];
												ptSet[1] = box[1][0];
												orgSet[1] = orgSet[2] = abcl[0][0];
												ptSet[2] = box[0][0];
												cSet = 1;
												CreateQuadReporter(drawingData, 3, (int)btn[Math.Max((score - 1), 0)][1], orgSet, ptSet);
											}
											if (score - ovw + 2 + cSet >= Math.Abs(end))
												continue;
											orgSet[2] = orgSet[3] = abcl[0][0];
											ptSet[2] = box[(score - ovw + 2 + cSet)][0];
											ptSet[3] = box[(score - ovw + 1 + cSet)][0];
										}
										else
										{
											ptSet[2] = ptSet[3] = btn[0][0];
											orgSet[2] = abcl[ovw - score - 2][0];
											orgSet[3] = abcl[ovw - score - 1][0];
										}
										orgSet[1] = orgSet[0] = (abcl[(ovw - 1)][0]);
										ptSet[0] = btn[score][0];
										ptSet[1] = btn[score + 1][0];
										CreateQuadReporter(drawingData, score == 0 ? 3 : 4, (int)btn[score][1], orgSet, ptSet);
										// This copies the shared top vertex of the strip just
										// drawn into slot 3.
										orgSet[3] = orgSet[1];
										ptSet[3] = ptSet[1];
									}
									// When the x1 edge has fewer rows than the y[0] edge, the
									// leftover bands are drawn as strips between the y[1] and y[0]
									// edges. The loop is capped at 100 steps.
									if (geom == false && wwdth < ovw)
									{
										int topCount = cts * ((cts > 0) ? 1 : -1);
										int limit = Math.Min(ovw - score - 1, 100);
										cSet = 0;
										for (score = 0; score < limit; score++)
										{
											if (score == 0 && btn[(wwdth - 1)][1] == arc[(topCount - 2)][1])
											{
												orgSet[0] = arc[(topCount - 1)][0];
												orgSet[1] = arc[(topCount - 2)][0];
												ptSet[0] = ptSet[1] = btn[(wwdth - 1)][0];
												orgSet[2] = abcl[limit][0];
												ptSet[2] = btn[0][0];
												cSet = 1;
												CreateQuadReporter(drawingData, 3, (int)arc[topCount - 2][1], orgSet, ptSet);
											}
											if (topCount - score - cSet - 2 >= 0)
											{
												orgSet[0] = arc[topCount - score - cSet - 1][0];
												orgSet[1] = arc[topCount - score - cSet - 2][0];
												ptSet[0] = ptSet[1] = btn[(wwdth - 1)][0];
												orgSet[2] = abcl[limit - score - cSet][0];
												orgSet[3] = abcl[limit - score - cSet + 1][0];
												ptSet[2] = ptSet[3] = btn[0][0];
												CreateQuadReporter(drawingData, 4, (int)arc[topCount - score - cSet - 2][1], orgSet, ptSet);
											}
										}
									}
								}
								// This pass starts at corner 3 and pairs the y[1] edge from x0
								// with the x0 edge taken downward. It stops once the y[1] edge has
								// no row left for the next strip.
								if (geom || setter == 3 || setype == 3)
								{
									settedx += 8;
									ovw = cts * ((cts > 0) ? 1 : -1);
									wwdth = end * ((end > 0) ? 1 : -1);
									for (score = 0; score < wwdth - 1; score++)
									{
										if (((score + 2)) > ovw)
											break;
										ptSet[2] = ptSet[3] = box[(wwdth - 1)][0];
										orgSet[2] = arc[score + 1][0];
										orgSet[3] = arc[score][0];
										orgSet[1] = orgSet[0] = arc[0][0];
										ptSet[0] = box[wwdth - score - 1][0];
										ptSet[1] = box[wwdth - score - 2][0];
										CreateQuadReporter(drawingData, score == 0 ? 3 : 4, (int)box[wwdth - score - 2][1], orgSet, ptSet);
									}
									// When the y[1] edge has fewer rows than the x0 edge, the
									// leftover bands are drawn as strips between the x1 and x0
									// edges.
									if (geom == false && ovw < wwdth)
									{
										int bottomCount = col * ((col > 0) ? 1 : -1);
										int limit = Math.Min(wwdth - score - 1, end * ((end > 0) ? 1 : -1));
										cSet = 0;
										for (score = 0; score < limit; score++)
										{
											if (score == 0 && abcl[ovw - 1][1] == btn[0][1])
											{
												orgSet[0] = orgSet[1] = abcl[bottomCount - 1][0];
												orgSet[2] = abcl[0][0];
												ptSet[0] = btn[0][0];
												ptSet[1] = btn[1][0];
												ptSet[2] = box[ovw - 1][0];
												ptSet[3] = box[ovw - 1][0];
												cSet = 1;
												CreateQuadReporter(drawingData, 3, (int)abcl[bottomCount - 1][1], orgSet, ptSet);
											}
											if (score + 2 + cSet < Math.Abs(elg))
											{
												orgSet[0] = orgSet[1] = abcl[bottomCount - 1][0];
												ptSet[0] = btn[score + cSet + 1][0];
												ptSet[1] = btn[score + cSet + 2][0];
												orgSet[2] = orgSet[3] = abcl[0][0];
												ptSet[2] = box[score - cSet + 1][0];
												ptSet[3] = box[score - cSet][0];
												CreateQuadReporter(drawingData, 4, (int)btn[score + cSet][1], orgSet, ptSet);
											}
										}
									}
								}
								// If no drawing branch ran, the cell is filled with one colour
								// based on the largest corner value. With minValue 0 and bandWidth 5, a peak
								// of 23 gives (23 + 5) / 5 = 5, which is decremented to 4 and
								// capped at 9.
								if ((settedx == 0))
								{
									mcol = (int)((Math.Max(Math.Max(result.Prop[0], result.Prop[1]), Math.Max(result.Prop[2], result.Prop[3])) + bandWidth - minValue) / bandWidth);
									if (mcol > 0)
										mcol--;
									if (mcol > 9)
										mcol = 9;
									q = (float)analLines.LinesX[j];
									w = (float)analLines.LinesY[i + 1];
									orgSet[0] = orgSet[3] = q;
									ptSet[2] = ptSet[3] = w;
									w = (float)analLines.LinesY[i];
									ptSet[0] = ptSet[1] = w;
									q = (float)analLines.LinesX[j + 1];
									orgSet[1] = orgSet[2] = q;
									CreateQuadReporter(drawingData, 4, mcol, orgSet, ptSet);
								}
							}
						}
					}
				}
				// Data is returned even when no cell was drawn, provided the result grid loaded
				// and was valid.
				return drawingData;
			}
			return ContoursDrawingData.Invalid;
		}
		#endregion

		#region internal
		/// <summary>
		/// This is true only for type 0, result types 6 through 9, and a spring failure reported by
		/// the engine at the address. The address is cast to ushort, keeping its low 16 bits. Draw
		/// passes the selection type as groupIndex and the layer as resultType.
		/// </summary>
		internal static bool ShouldMarkSlabLocation(SolverInterop analysisEngine, SolverInteropContext context, long address, int groupIndex, int resultType)
		{
			return groupIndex == 0 && resultType >= 6 && resultType <= 9 && analysisEngine.HasSpringFailure(context, (ushort)address, resultType);
		}

		/// <summary>
		/// Type 0 with layer 11 checks the first result value. Type 1 with contour 1 checks the
		/// largest absolute corner value; for {-3, 2, 5, -7} that is 7. Every other selection
		/// returns false without asking the engine.
		/// </summary>
		internal static bool IsSoilPressureExceeded(SolverInterop analysisEngine, SolverInteropContext context, long address, int groupIndex, int indexKey, int selectedLayerIndex, float[] features)
		{
			if (groupIndex == 0)
			{
				if (selectedLayerIndex == 11)
					return analysisEngine.IsPressureExceeded(context, (int)address, features[0], default(float?));
			}
			else if (groupIndex == 1 && indexKey == 1)
			{
				float tmp = Math.Abs(features[0]);
				tmp = Math.Max(tmp, Math.Abs(features[1]));
				tmp = Math.Max(tmp, Math.Abs(features[2]));
				tmp = Math.Max(tmp, Math.Abs(features[3]));
				return analysisEngine.IsPressureExceeded(context, (int)address, tmp, default(float?));
			}
			return false;
		}

		/// <summary>
		/// This uses the same selections as the pressure check. It is true when the mesh exists and
		/// its slab record is missing from the cache or has a blank Soil, because
		/// IsNullOrWhiteSpace treats a null Soil as blank. A null mesh gives false.
		/// </summary>
		internal static bool HasNoSoilDefined(SolverInteropContext context, MeshElement mesh, int groupIndex, int indexKey, int selectedLayerIndex)
		{
			var rl = context.SlabsCache.GetValueOrDefault(mesh?.ModelShape?.SlabLabel);
			if (groupIndex == 0)
			{
				if (selectedLayerIndex == 11)
				{
					if (mesh != null)
						return string.IsNullOrWhiteSpace(rl?.Soil);
					return false;
				}
			}
			else if (groupIndex == 1
				&& indexKey == 1)
			{
				if (mesh != null)
					return string.IsNullOrWhiteSpace(rl?.Soil);
				return false;
			}
			return false;
		}
		#endregion

		#region private
		/// <summary>
		/// colorIndex goes through paletteIndices, so it must be between 0 and 10. Only the first
		/// pointCount entries of x and y are read, and each is copied into a new point, so the
		/// caller may reuse the arrays.
		/// </summary>
		void CreateQuadReporter(ContoursDrawingData drawingData, int pointCount, int colorIndex, float[] x, float[] y)
		{
			System.Drawing.Color color = PaletteColors.Colors[paletteIndices[colorIndex]];
			Point3D[] points = new Point3D[pointCount];
			for (int i = 0; i < pointCount; i++)
			{
				points[i] = new Point3D(x[i], y[i]);
			}
			DrawingElement quad = new DrawingElement(points)
			{
				Color = color
			};
			drawingData.Elements.Add(quad);
		}

		/// <summary>
		/// Draw passes the selection type as groupIndex and the layer as indexKey. The result is a
		/// band from 0 to 9.
		/// </summary>
		private short GetQuadContoursColor(SolverInteropContext context, float[] v, float x, int groupIndex, int indexKey)
		{
			float dif;
			float min;
			if (context.Input.ModelInfo.ContourLimitedByMaxMin)
			{
				// A zero divisor is replaced by 1 in the passed array itself, so the change stays
				// in the contour values shared by later calls.
				if (v[4] == 0f)
					v[4] = 1f;
				dif = (v[0] - v[1]) / v[4];
				min = v[1] / v[4];
			}
			else
			{
				dif = v[2] - v[3];
				min = v[3];
			}
			// An empty or reversed range puts every value in band 0.
			if (dif <= 0)
				return 0;
			float step;
			short result;
			if (groupIndex == 0)
			{
				if (indexKey == 0
					|| indexKey == 1
					|| indexKey == 2
					|| indexKey == 3
					|| indexKey == 6
					|| indexKey == 7
					|| indexKey == 8
					|| indexKey == 9)
				{
					// The range is split into nine steps. Exact hits on the range ends map to
					// bands 0 and 9, and non-negative values are pushed up one band. For min 0 and
					// range 90, x = 25 gives 25 / 10 + 1 = 3.5, which truncates to 3.
					step = dif / 9f;
					if (x == min)
						return 0;
					if (x == v[2])
						return 9;
					if (x >= 0)
						result = (short)((x - min) / step + 1f);
					else
						result = (short)((x - min) / step);
				}
				else
				{
					// This is plain rounding onto bands 0..9. For min 0 and range 90, x = 25 gives
					// 25 * 9 / 90 + 0.5 = 3.0, which is band 3.
					result = (short)(((x - min) * 9f / dif) + 0.5f);
				}
			}
			else
			{
				result = (short)(((x - min) * 9f / dif) + 0.5f);
			}
			// The clamp keeps values outside the range at band 0 or band 9.
			if (result < 0)
				result = 0;
			else
				if (result >= 10)
				result = 9;
			return result;
		}
		#endregion
		#endregion
		#endregion

		#region Nested Types
		public enum ContourMode
		{
			Default = 0,
			Primary = 1,
			Secondary = 2
		}
		#endregion

		#region Fields

		/// <summary>
		/// Entries 0 to 9 are the colours of bands 0 to 9, and entry 10 colours failed and no-soil
		/// cells. The 11 entries match the band clamp of 10 used in Draw.
		/// </summary>
		private readonly int[] paletteIndices = new int[] { 153, 233, 143, 163, 173, 183, 223, 193, 213, 203, 243 };

		#endregion
	}
}
