/*
 * Holds nullable mesh options, so a value that was never set stays distinct from zero.
 */
namespace ModelSupport
{
	public sealed class MeshSettings
	{
		private int? numberOfCircleSegments;
		private double? maxMeshSizeMetric;
		private double? maxMeshSizeEnglish;
		public int? NumberOfCircleSegments
		{
			get
			{
				return numberOfCircleSegments;
			}
			set
			{
				numberOfCircleSegments = value;
			}
		}
		public double? MaxMeshSizeMetric
		{
			get
			{
				return maxMeshSizeMetric;
			}
			set
			{
				maxMeshSizeMetric = value;
			}
		}
		/// <summary>
		/// Metric and English sizes are stored separately, and setting one never changes the other.
		/// </summary>
		public double? MaxMeshSizeEnglish
		{
			get
			{
				return maxMeshSizeEnglish;
			}
			set
			{
				maxMeshSizeEnglish = value;
			}
		}
	}
}
