namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    // The enums the storage model, its converters and the product model name.

    /// <summary>
    /// Kind of a load case; stored files cast it by value, so the order stays fixed.
    /// </summary>
    public enum LoadCaseType
    {
        Dead,
        Live,
        Snow,
        Wind,
        EQ,
        Soil,
        Others
    }

    public enum LoadCombinationLevel
    {
        Service,
        Ultimate
    }

    public enum ColumnType
    {
        Round,
        Rectangle,
        Rectangular = Rectangle
    }

    public enum PileType
    {
        Round,
        Circular = Round,
        Square,
        Rectangular,
        HType1,
        HType2
    }

    public enum PileMaterialType
    {
        Concrete,
        Steel,
        Precast
    }

    public enum PolygonType
    {
        Polygon,
        Circle,
        Rectangle
    }

    public enum RestraintType
    {
        DZ,
        RX,
        RY
    }

    public enum DegreeOfFreedom
    {
        DZ,
        RX,
        RY
    }

    /// <summary>
    /// Kind of a shape: a slab (Solid), an opening in slabs, or a slab meshed automatically.
    /// </summary>
    public enum ShapeType
    {
        Solid,
        Slab = Solid,
        Opening,
        AutoMesh
    }

    public enum NodeType
    {
        Free,
        Shape
    }

    /// <summary>
    /// Cast by value to and from the stored solver parameters.
    /// </summary>
    public enum ComputeRequiredReinforcementBasedOn
    {
        MaximumMomentWithinAnElement,
        AverageMomentWithinAnElement
    }

    /// <summary>
    /// How grid line labels are generated along one direction.
    /// </summary>
    public enum LabelOrderAndType
    {
        NumericalAscending,
        NumericalDescending,
        LetterAscending,
        LetterDescending,
        Alphabetical
    }
}
