namespace MeldaZa.CoreAssets.Units
{
    /// <summary>
    /// Represents the converter between <see cref="MassPerVolumeUnit"/>.
    /// </summary>
    public sealed class MassPerVolumeConverter : IUnitConverter<MassPerVolumeUnit>, IMassPerVolumeConverter
    {
        /// <summary>
        /// Converts the value between <see cref="MassPerVolumeUnit"/>.
        /// </summary>
        /// <param name="currentUnit">The unit of mass per volume.</param>
        /// <param name="newUnit">The unit of mass per volume.</param>
        /// <param name="currentValue">The mass per volume.</param>
        /// <returns>The new mass per volume.</returns>
        public double Convert(MassPerVolumeUnit currentUnit, MassPerVolumeUnit newUnit, double currentValue)
        {
            // The value is always returned unchanged whatever units are passed, so this converter
            // applies no scaling between MassPerVolumeUnit members.
            return currentValue;
        }
    }
}
