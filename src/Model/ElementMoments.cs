/*
 * Describes one element through its left and right nodes, each with a load combination name, and
 * the averaged moments AvgMux and AvgMuy, each paired with a StatusValue (Asxx, Asyy).
 */
namespace Model;

public sealed class ElementMoments {
    public int Elem { get; set; }

    public int LeftNode { get; set; }
    public string LeftLdComb { get; set; }

    public int RightNode { get; set; }
    public string RightLdComb { get; set; }

    public double AvgMux { get; set; }

    public StatusValue Asxx { get; set; }

    public double AvgMuy { get; set; }

    public StatusValue Asyy { get; set; }
}
