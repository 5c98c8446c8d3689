/*
 * Stores results in 512 rows whose inner arrays stay null until assigned, plus five contour values
 * and a validity flag.
 */
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;

namespace Model;

public sealed class ResultGrid {
    public ResultGrid() {
        Results = new MatResult[512][];
        contour_value = new float[5];
    }

    public MatResult[][] Results { get; }
    public float[] contour_value { get; }
    public bool Valid { get; set; }

    /// <summary>
    /// Splits index into row index/512 and column index%512, e.g. 1000 gives row 1, column 488; a
    /// row beyond the outer array or one never assigned yields null.
    /// </summary>
    internal MatResult GetResult(int index) {
        var ind1 = (short)(ushort)(index / 512);
        var ind2 = (short)(ushort)(index % 512);
        return Results.ElementAtOrDefault(ind1)?[ind2];
    }
}
