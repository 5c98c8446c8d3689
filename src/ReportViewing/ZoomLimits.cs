/*
 * Fixed zoom bounds for report viewing: scale factors from 0.1 to 20.0, that is 10% to 2000%, and
 * a step value of 1.3.
 */
using System.Reactive.Linq;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Resources;

namespace ReportViewing
{
	internal static class ZoomLimits
	{
		public static double MinScaleFactor
		{
			get
			{
				return 0.1;
			}
		}

		public static double MaxScaleFactor
		{
			get
			{
				return 20.0;
			}
		}

		public static double ZoomStep
		{
			get
			{
				return 1.3;
			}
		}
	}
}
