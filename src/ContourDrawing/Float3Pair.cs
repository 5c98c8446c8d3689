/*
 * Pairs two three-element float arrays, each allocated per instance.
 */
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace ContourDrawing
{
    internal class Float3Pair
    {
        public float[] FirstVector = new float[3];
        public float[] SecondVector = new float[3];
    }
}
