/*
 * Holds one result point as eight floats in an array allocated by the constructor that cannot be
 * replaced.
 */
namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;

public sealed class MatResult {
    public MatResult() {
        Prop = new float[8];
    }

    public float[] Prop { get; }
}
