/*
 * Collects reaction sums by support kind (soil, springs, piles, restraints, slaved nodes)
 * alongside total reactions and total loads, each as a ReactionValues of Fz, Mx and My, plus a
 * centre of gravity in X and Y.
 */
using Model;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;

public sealed class SumOfReactionsDto {
    public float CenterOfGravityX { get; set; }
    public float CenterOfGravityY { get; set; }
    public ReactionValues Soil { get; set; }
    public ReactionValues Springs { get; set; }
    public ReactionValues Piles { get; set; }
    public ReactionValues Restraints { get; set; }
    public ReactionValues SlavedNodes { get; set; }
    public ReactionValues TotalReactions { get; set; }
    public ReactionValues TotalLoads { get; set; }
}
