namespace Segments
{
    /// <summary>
    /// A range between a start and an end value.
    /// </summary>
    public interface LineRange<T>
    {
        T Start { get; }

        T End { get; }

        /// <summary>
        /// A range of the same kind with the given ends.
        /// </summary>
        LineRange<T> Create(T start, T end);
    }
}
