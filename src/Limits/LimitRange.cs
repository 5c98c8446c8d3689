namespace Limits
{
    /// <summary>Included in the report results, helps the user filter nodes and elements from a certain start to end location</summary>
    public sealed class LimitRange
    {
        public LimitRange(int nodesFrom, int nodesTo, int elementFrom, int elementTo)
        {
            NodesFrom = nodesFrom;
            NodesTo = nodesTo;
            ElementFrom = elementFrom;
            ElementTo = elementTo;
        }

        public LimitRange()
        {
        }

        public int NodesFrom { get; set; }

        public int NodesTo { get; set; }

        public int ElementFrom { get; set; }

        public int ElementTo { get; set; }
    }
}
