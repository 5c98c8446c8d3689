/*
 * Turns contour displacement values into a drawn offset. Negative and positive values go through
 * separate projections, so the side with the larger magnitude spans the full deformation size and
 * the other side is scaled in proportion. The deformer is built once from the data's extremes,
 * then Deform is called for each value.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours;
using MeldaZa.CoreAssets.Geometry.Helpers;

namespace MeldaZa.Products.Mats.Rendering
{
	internal sealed class ContoursDeformer
	{
		private readonly IntervalProjection negativeProjection;

		private readonly IntervalProjection positiveProjection;

		public ContoursDeformer(ContoursDrawingData data, double baseSymbolSize, MatsRenderOptions options)
		{
			// With a base size of 2 and DeformedContourSize 100, this gives 6.75 * 2 * 100 / 100 =
			// 13.5.
			double deformationSize = 6.75 * baseSymbolSize * options.DeformedContourSize / 100.0;
			float displacementMaxValue = data.DisplacementMaxValue;
			float displacementMinValue = data.DisplacementMinValue;
			// For min -4 and max 2 at size 13.5, the negative side targets -13.5 and the positive
			// side 2/4 * 13.5 = 6.75. Equal magnitudes take the else branch, so both sides get the
			// full size.
			if (Math.Abs(displacementMinValue) > Math.Abs(displacementMaxValue))
			{
				if (displacementMinValue < 0f)
				{
					negativeProjection = new IntervalProjection(displacementMinValue, 0.0, 0.0 - deformationSize, 0.0, 0.0);
				}
				if (displacementMaxValue > 0f)
				{
					if (displacementMinValue < 0f)
					{
						double positiveSize = Math.Abs(displacementMaxValue) / Math.Abs(displacementMinValue) * deformationSize;
						positiveProjection = new IntervalProjection(0f, displacementMaxValue, 0.0, positiveSize, 0.0);
					}
					else
					{
						positiveProjection = new IntervalProjection(0f, displacementMaxValue, 0.0, deformationSize, 0.0);
					}
				}
			}
			else
			{
				if (displacementMaxValue > 0f)
				{
					positiveProjection = new IntervalProjection(0f, displacementMaxValue, 0.0, deformationSize, 0.0);
				}
				if (displacementMinValue < 0f)
				{
					if (displacementMaxValue > 0f)
					{
						double negativeSize = Math.Abs(displacementMinValue) / Math.Abs(displacementMaxValue) * deformationSize;
						negativeProjection = new IntervalProjection(displacementMinValue, 0.0, 0.0 - negativeSize, 0.0, 0.0);
					}
					else
					{
						negativeProjection = new IntervalProjection(displacementMinValue, 0.0, 0.0 - deformationSize, 0.0, 0.0);
					}
				}
			}
		}

		public double Deform(double value)
		{
			// Rounding to seven decimals turns residues such as 1e-9 into 0. Zero, or a side with
			// no projection, yields 0.
			value = Math.Round(value, 7);
			if (value < 0.0 && negativeProjection != null)
			{
				return negativeProjection.Project(value);
			}
			if (value > 0.0 && positiveProjection != null)
			{
				return positiveProjection.Project(value);
			}
			return 0.0;
		}
	}
}
