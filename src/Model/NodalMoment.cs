/*
 * NodalMoment holds the moments at one node, keyed by a ushort id: Mxx, Myy, Mxy, Mr1, Mr2, Angle
 * and top and bottom Mux/Muy. ElementNodalMoments groups such records under an element id.
 */
using System.Collections.Generic;

namespace Model;

public sealed class NodalMoment {
    public ushort NodeId { get; set; }

    public float Mxx { get; set; }

    public float Myy { get; set; }

    public float Mxy { get; set; }


    public float Mr1 { get; set; }

    public float Mr2 { get; set; }

    public float Angle { get; set; }

    public float TopMux { get; set; }
    public float TopMuy { get; set; }
    public float BottomMux { get; set; }
    public float BottomMuy { get; set; }
}

public sealed class ElementNodalMoments {
    public int ElementId { get; set; }
    /// <summary>
    /// Not initialised here, so it stays null until assigned.
    /// </summary>
    public List<NodalMoment> NodalElements { get; set; }
}
