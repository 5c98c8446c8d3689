/*
 * Carries the point reported by a precise input change; it is set once in the constructor.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
	public class PreciseInputChangedEventArgs : EventArgs
	{
		public PreciseInputChangedEventArgs(Point point)
		{
			Point = point;
		}

		public Point Point { get; private set; }
	}
}
