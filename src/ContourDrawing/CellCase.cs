namespace ContourDrawing
{
    /// <summary>
    /// Where a triangle corner lies against the contour band; the value is its base-3 digit.
    /// </summary>
    internal enum VertexStatus
    {
        Below = 0,
        Within = 1,
        Above = 2,
    }

    /// <summary>
    /// The statuses of a triangle's corners as 9 * top + 3 * right + left. The first names read
    /// top, right, left; the second names the corners that are not below.
    /// </summary>
    internal enum CellCase
    {
        BelowBelowBelow = 0, BelowBelowWithin, BelowBelowAbove, BelowWithinBelow, BelowWithinWithin, BelowWithinAbove,
        BelowAboveBelow, BelowAboveWithin, BelowAboveAbove, WithinBelowBelow, WithinBelowWithin, WithinBelowAbove,
        WithinWithinBelow, WithinWithinWithin, WithinWithinAbove, WithinAboveBelow, WithinAboveWithin, WithinAboveAbove,
        AboveBelowBelow, AboveBelowWithin, AboveBelowAbove, AboveWithinBelow, AboveWithinWithin, AboveWithinAbove,
        AboveAboveBelow, AboveAboveWithin, AboveAboveAbove,

        AllBelow = 0, LeftIn, LeftAbove, RightIn, LeftInRightIn, LeftAboveRightIn, RightAbove, LeftInRightAbove,
        LeftAboveRightAbove, TopIn, LeftInTopIn, LeftAboveTopIn, RightInTopIn, AllInside, LeftAboveRightInTopIn,
        RightAboveTopIn, LeftInRightAboveTopIn, LeftAboveRightAboveTopIn, TopAbove, LeftInTopAbove, LeftAboveTopAbove,
        RightInTopAbove, LeftInRightInTopAbove, LeftAboveRightInTopAbove, RightAboveTopAbove, LeftInRightAboveTopAbove,
        AllAbove,
    }
}
