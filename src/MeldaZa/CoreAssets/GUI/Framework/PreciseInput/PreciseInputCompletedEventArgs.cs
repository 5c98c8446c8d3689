/*
 * Adds to the change data a flag set at construction that tells handlers whether the completed
 * input should also close.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
	public sealed class PreciseInputCompletedEventArgs : PreciseInputChangedEventArgs
	{
		public PreciseInputCompletedEventArgs(Point point, Boolean requestClose)
			: base(point)
		{
			RequestClose = requestClose;
		}

		public Boolean RequestClose { get; private set; }
	}
}
