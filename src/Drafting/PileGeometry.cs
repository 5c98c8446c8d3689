namespace Drafting
{
    using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

    /// <summary>
    /// Definition of an individual pile.
    /// </summary>
    public sealed class PileGeometry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PileGeometry" /> class.
        /// </summary>
        public PileGeometry()
        {
            // The parameterless constructor picks a round pile; every length and dimension stays
            // zero until set.
            PileType = PileType.Round;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PileGeometry" /> class.
        /// </summary>
        /// <param name="pileType">Type of the pile <see cref="PileType"/>.</param>
        /// <param name="length">The length.</param>
        /// <param name="embedment">The embedment.</param>
        /// <param name="dimensionA">The dimension a.</param>
        /// <param name="dimensionB">The dimension b.</param>
        /// <param name="dimensionC">The dimension c.</param>
        /// <param name="dimensionD">The dimension d.</param>
        public PileGeometry(PileType pileType, double length, double embedment, double dimensionA, double dimensionB, double dimensionC, double dimensionD)
        {
            // No argument is validated, so zero or negative lengths and dimensions are stored as
            // given.
            PileType = pileType;
            Length = length;
            // The embedment is not checked against the overall length, so a value larger than the
            // length is accepted.
            Embedment = embedment;
            // The meaning of each dimension depends on the pile type: for a round pile only A, the
            // diameter, is used; for a square pile A and B are width and height and C is the
            // support diameter.
            DimensionA = dimensionA;
            DimensionB = dimensionB;
            DimensionC = dimensionC;
            DimensionD = dimensionD;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PileGeometry" /> class with just two dimensions.
        /// </summary>
        /// <param name="pileType">Type of the pile.</param>
        /// <param name="length">The length.</param>
        /// <param name="embedment">The embedment.</param>
        /// <param name="dimensionA">The dimension a.</param>
        /// <param name="dimensionB">The dimension b.</param>
        public PileGeometry(PileType pileType, double length, double embedment, double dimensionA, double dimensionB)
            : this(pileType, length, embedment, dimensionA, dimensionB, 0, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PileGeometry" /> class with just one dimensions.
        /// </summary>
        /// <param name="pileType">Type of the pile.</param>
        /// <param name="length">The length.</param>
        /// <param name="embedment">The embedment.</param>
        /// <param name="dimensionA">The dimension a.</param>
        public PileGeometry(PileType pileType, double length, double embedment, double dimensionA)
          : this(pileType, length, embedment, dimensionA, 0, 0, 0)
        {
        }

        /// <summary>
        /// Type of the Pile.
        /// </summary>
        public PileType PileType { get; set; }

        /// <summary>
        /// Dimension defining the geometry of the Pile: For Round - Diameter - For Square - Width
        /// </summary>
        public double DimensionA { get; set; }

        /// <summary>
        /// Dimension defining the geometry of the Pile: For Round - None - For Square - Height
        /// </summary>
        public double DimensionB { get; set; }

        /// <summary>
        /// Dimension defining the geometry of the Pile: For Round - None - - For Square - Support Diameter
        /// </summary>
        public double DimensionC { get; set; }

        /// <summary>
        /// Dimension defining the geometry of the Pile: For Round - None - - For Square - None
        /// </summary>
        public double DimensionD { get; set; }

        /// <summary>
        /// Overall Length of the pile
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// Pile embedment
        /// </summary>
        public double Embedment { get; set; }
    }
}
