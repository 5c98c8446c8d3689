/*
 * Supplies fixed tables of load combination factors, chosen by design code and by whether the
 * service table or the ultimate table is wanted. GetLoadCombinationFactors is the only entry
 * point. It maps the code and level to one of nine private builder methods. Each builder creates a
 * new list on every call, one row per combination, with each row made by CreateCombination from a
 * name, five factors (dead, live, snow, wind, earthquake) and a trailing list of cases. Several
 * design codes share a builder, so editing one table can change the result for more than one code.
 * Nothing is cached or shared between calls, and no call order is required.
 */
namespace App.ModelMapping;

using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

/// <summary>
/// Holds only static members, so callers use it without an instance and no state carries from one
/// call to the next.
/// </summary>
internal sealed class LoadCombinationTables
{
    /// <summary>
    /// Only LoadCombinationLevel.Service selects a service table; every other level value goes to
    /// the ultimate table. For example, CSAA23304 with Service returns the 15-row CSA service list,
    /// and with any other level it returns the 23-row A23304 ultimate list.
    /// </summary>
    public static IList<LoadCombinationFactors> GetLoadCombinationFactors(
      DesignCodeId designCode,
      LoadCombinationLevel level)
    {
        switch (designCode)
        {
            // ACI31802 is the one code whose ultimate and service tables are both named after it
            // alone.
            case DesignCodeId.ACI31802:
                return level != LoadCombinationLevel.Service ? GetAci31802UltimateCombinations() : GetAci31802ServiceCombinations();
            // ACI31805 and ACI31808 reuse the ACI31802 ultimate table but take the ACI31805
            // service table. A change to GetAci31802UltimateCombinations therefore reaches three
            // design codes.
            case DesignCodeId.ACI31805:
            case DesignCodeId.ACI31808:
                return level != LoadCombinationLevel.Service ? GetAci31802UltimateCombinations() : GetAci31805ServiceCombinations();
            // All three CSA codes share GetCsaServiceCombinations, while each has its own ultimate
            // table. Editing the shared service table affects all three.
            case DesignCodeId.CSAA23394:
                return level != LoadCombinationLevel.Service ? GetCsaA23394UltimateCombinations() : GetCsaServiceCombinations();
            case DesignCodeId.CSAA23304:
                return level != LoadCombinationLevel.Service ? GetCsaA23304UltimateCombinations() : GetCsaServiceCombinations();
            case DesignCodeId.CSAA23314:
                return level != LoadCombinationLevel.Service ? GetCsaA23314UltimateCombinations() : GetCsaServiceCombinations();
            // ACI31811 and ACI31814 share both tables, so these two codes always return identical
            // factors.
            case DesignCodeId.ACI31811:
            case DesignCodeId.ACI31814:
                return level != LoadCombinationLevel.Service ? GetAci31811UltimateCombinations() : GetAci31811ServiceCombinations();
            default:
                // Any design code without a case here, including enum values that exist but are
                // not listed, throws with the offending value attached. No default table is
                // returned.
                throw new ArgumentOutOfRangeException(nameof(designCode), designCode, null);
        }
    }

    /// <summary>
    /// Builds one combination row. The row always holds entries for all five cases in the fixed
    /// order Dead, Live, Snow, Wind, EQ, even when a factor is zero. The trailing params array is
    /// forwarded as the last argument without change, and factors are stored regardless of which
    /// cases that array names. Negative factors are accepted; the tables use them for the reversed
    /// direction of wind and earthquake.
    /// </summary>
    private static LoadCombinationFactors CreateCombination(
      string name,
      double dead,
      double live,
      double snow,
      double wind,
      double earthquake,
      params LoadCaseType[] loadCases)
    {
        // This call is the only place a positional double is tied to a case type. The five factor
        // parameters share one type, so swapping arguments at a call site would compile and
        // silently attach the factor to the wrong case.
        return new LoadCombinationFactors(
            name,
            new LoadCaseEntry(LoadCaseType.Dead, dead),
            new LoadCaseEntry(LoadCaseType.Live, live),
            new LoadCaseEntry(LoadCaseType.Snow, snow),
            new LoadCaseEntry(LoadCaseType.Wind, wind),
            new LoadCaseEntry(LoadCaseType.EQ, earthquake),
            loadCases);
    }

    /// <summary>
    /// Builds the 23 ultimate rows for CSAA23394. The dead factor is either 1.25 or 0.85, and rows
    /// are grouped so that each set of companion factors appears once at each dead factor and, for
    /// wind or earthquake, once at each sign. Example group: U4 to U7 are 1.25 or 0.85 dead,
    /// crossed with +1.05 or −1.05 wind, with live and snow held at 1.05.
    /// </summary>
    private static IList<LoadCombinationFactors> GetCsaA23394UltimateCombinations()
    {
        // A new list is built on every call, so a caller that adds to or removes from the returned
        // list does not change what later calls return.
        List<LoadCombinationFactors> loadCombinationFactorsList = new();
        // The first row of this table, and of every other table here, passes new LoadCaseType[1]:
        // a one-element array holding the enum's default value rather than a named case. Only the
        // dead factor is nonzero.
        loadCombinationFactorsList.Add(CreateCombination("U1", 1.25, 0.0, 0.0, 0.0, 0.0, new LoadCaseType[1]));
        // U2 and U3 differ only in the dead factor (1.25 against 0.85), with live and snow both at
        // 1.5. U8 and U9 repeat the same factors but name Snow instead of Live in the trailing
        // cases.
        loadCombinationFactorsList.Add(CreateCombination("U2", 1.25, 1.5, 1.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U3", 0.85, 1.5, 1.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        // U5 works out as 1.25 dead + 1.05 live + 1.05 snow − 1.05 wind. U4 is the same row with
        // the wind sign flipped. U6 and U7 repeat both with dead at 0.85.
        loadCombinationFactorsList.Add(CreateCombination("U4", 1.25, 1.05, 1.05, 1.05, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U5", 1.25, 1.05, 1.05, -1.05, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U6", 0.85, 1.05, 1.05, 1.05, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U7", 0.85, 1.05, 1.05, -1.05, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U8", 1.25, 1.5, 1.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U9", 0.85, 1.5, 1.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // U10 to U13 repeat the U4 to U7 factors exactly and differ only in naming Snow instead of
        // Live among the trailing cases.
        loadCombinationFactorsList.Add(CreateCombination("U10", 1.25, 1.05, 1.05, 1.05, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U11", 1.25, 1.05, 1.05, -1.05, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U12", 0.85, 1.05, 1.05, 1.05, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U13", 0.85, 1.05, 1.05, -1.05, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        // Wind acting with dead load alone uses ±1.5, the same size as the gravity factors in U2,
        // in place of the 1.05 used when live and snow act together.
        loadCombinationFactorsList.Add(CreateCombination("U14", 1.25, 0.0, 0.0, 1.5, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U15", 1.25, 0.0, 0.0, -1.5, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U16", 0.85, 0.0, 0.0, 1.5, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U17", 0.85, 0.0, 0.0, -1.5, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        // Earthquake rows keep dead at 1.0 and vary only the earthquake sign. U20 to U23 add 0.5
        // live and 0.5 snow, and within each pair only the earthquake sign changes.
        loadCombinationFactorsList.Add(CreateCombination("U18", 1.0, 0.0, 0.0, 0.0, 1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U19", 1.0, 0.0, 0.0, 0.0, -1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U20", 1.0, 0.5, 0.5, 0.0, 1.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U21", 1.0, 0.5, 0.5, 0.0, -1.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U22", 1.0, 0.5, 0.5, 0.0, 1.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U23", 1.0, 0.5, 0.5, 0.0, -1.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        return loadCombinationFactorsList;
    }

    /// <summary>
    /// Builds the 23 ultimate rows for CSAA23304. U1 uses 1.4 dead, and the remaining rows use 1.25
    /// or 0.9 dead. Each row has one principal factor (1.5 live, 1.5 snow or ±1.4 wind) and at most
    /// one companion at 0.5 or 0.4. This table matches the CSAA23314 table except for the companion
    /// factor in U2, U3, U8 and U9.
    /// </summary>
    private static IList<LoadCombinationFactors> GetCsaA23304UltimateCombinations()
    {
        List<LoadCombinationFactors> loadCombinationFactorsList = new();
        loadCombinationFactorsList.Add(CreateCombination("U1", 1.4, 0.0, 0.0, 0.0, 0.0, new LoadCaseType[1]));
        // Live is the principal load at 1.5 with snow as a 0.5 companion. CSAA23314 uses 1.0 for
        // this companion.
        loadCombinationFactorsList.Add(CreateCombination("U2", 1.25, 1.5, 0.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U3", 0.9, 1.5, 0.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        // U4 to U7 keep live principal at 1.5, drop snow to zero, and add wind as a ±0.4
        // companion, crossed with the two dead factors.
        loadCombinationFactorsList.Add(CreateCombination("U4", 1.25, 1.5, 0.0, 0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U5", 1.25, 1.5, 0.0, -0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U6", 0.9, 1.5, 0.0, 0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U7", 0.9, 1.5, 0.0, -0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        // Snow becomes principal at 1.5 with live as a 0.5 companion. The CSAA23314 table uses 1.0
        // here.
        loadCombinationFactorsList.Add(CreateCombination("U8", 1.25, 0.5, 1.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U9", 0.9, 0.5, 1.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // U10 to U13 mirror U4 to U7 with snow in place of live as the principal load at 1.5.
        loadCombinationFactorsList.Add(CreateCombination("U10", 1.25, 0.0, 1.5, 0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U11", 1.25, 0.0, 1.5, -0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U12", 0.9, 0.0, 1.5, 0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U13", 0.9, 0.0, 1.5, -0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // Wind is principal at ±1.4. U14, U15, U18 and U19 carry live at 0.5; U16, U17, U20 and
        // U21 carry snow at 0.5 instead, each at dead 1.25 or 0.9.
        loadCombinationFactorsList.Add(CreateCombination("U14", 1.25, 0.5, 0.0, 1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U15", 1.25, 0.5, 0.0, -1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U16", 1.25, 0.0, 0.5, 1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U17", 1.25, 0.0, 0.5, -1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U18", 0.9, 0.5, 0.0, 1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U19", 0.9, 0.5, 0.0, -1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U20", 0.9, 0.0, 0.5, 1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U21", 0.9, 0.0, 0.5, -1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        // The earthquake pair holds dead at 1.0, live at 0.5, snow at 0.25 and earthquake at ±1.0,
        // and the trailing cases name only Dead and EQ.
        loadCombinationFactorsList.Add(CreateCombination("U22", 1.0, 0.5, 0.25, 0.0, 1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U23", 1.0, 0.5, 0.25, 0.0, -1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        return loadCombinationFactorsList;
    }

    /// <summary>
    /// Builds the 23 ultimate rows for CSAA23314. The row names, order and factors match
    /// GetCsaA23304UltimateCombinations except that the 0.5 companion in U2, U3, U8 and U9 is 1.0
    /// here.
    /// </summary>
    private static IList<LoadCombinationFactors> GetCsaA23314UltimateCombinations()
    {
        List<LoadCombinationFactors> loadCombinationFactorsList = new();
        loadCombinationFactorsList.Add(CreateCombination("U1", 1.4, 0.0, 0.0, 0.0, 0.0, new LoadCaseType[1]));
        // Companion snow is 1.0 here, against 0.5 in the CSAA23304 table. The principal live
        // factor stays at 1.5.
        loadCombinationFactorsList.Add(CreateCombination("U2", 1.25, 1.5, 1.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U3", 0.9, 1.5, 1.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U4", 1.25, 1.5, 0.0, 0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U5", 1.25, 1.5, 0.0, -0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U6", 0.9, 1.5, 0.0, 0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U7", 0.9, 1.5, 0.0, -0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        // Companion live is 1.0 here, against 0.5 in the CSAA23304 table. The principal snow
        // factor stays at 1.5.
        loadCombinationFactorsList.Add(CreateCombination("U8", 1.25, 1.0, 1.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U9", 0.9, 1.0, 1.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U10", 1.25, 0.0, 1.5, 0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U11", 1.25, 0.0, 1.5, -0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U12", 0.9, 0.0, 1.5, 0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U13", 0.9, 0.0, 1.5, -0.4, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U14", 1.25, 0.5, 0.0, 1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U15", 1.25, 0.5, 0.0, -1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U16", 1.25, 0.0, 0.5, 1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U17", 1.25, 0.0, 0.5, -1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U18", 0.9, 0.5, 0.0, 1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U19", 0.9, 0.5, 0.0, -1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U20", 0.9, 0.0, 0.5, 1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U21", 0.9, 0.0, 0.5, -1.4, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U22", 1.0, 0.5, 0.25, 0.0, 1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U23", 1.0, 0.5, 0.25, 0.0, -1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        return loadCombinationFactorsList;
    }

    /// <summary>
    /// Builds the 15 service rows shared by every CSA code. Gravity-only rows S1 to S3 use factor
    /// 1.0. Combined rows S4 to S11 use 0.75 on dead, live and snow, with wind at ±0.75 or
    /// earthquake at ±0.5. Rows S12 to S15 return to dead 1.0 with a single lateral load.
    /// </summary>
    private static IList<LoadCombinationFactors> GetCsaServiceCombinations()
    {
        List<LoadCombinationFactors> loadCombinationFactorsList = new();
        // S1 is dead load alone at 1.0.
        loadCombinationFactorsList.Add(CreateCombination("S1", 1.0, 0.0, 0.0, 0.0, 0.0, new LoadCaseType[1]));
        loadCombinationFactorsList.Add(CreateCombination("S2", 1.0, 1.0, 0.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("S3", 1.0, 1.0, 1.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // S4 to S7 multiply every nonzero factor by 0.75. For example, S5 is 0.75 dead + 0.75 live
        // + 0.75 snow − 0.75 wind.
        loadCombinationFactorsList.Add(CreateCombination("S4", 0.75, 0.75, 0.75, 0.75, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S5", 0.75, 0.75, 0.75, -0.75, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S6", 0.75, 0.75, 0.75, 0.75, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S7", 0.75, 0.75, 0.75, -0.75, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        // S8 to S11 keep the 0.75 gravity factors but use ±0.5 on earthquake instead of 0.75.
        loadCombinationFactorsList.Add(CreateCombination("S8", 0.75, 0.75, 0.75, 0.0, 0.5, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S9", 0.75, 0.75, 0.75, 0.0, -0.5, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S10", 0.75, 0.75, 0.75, 0.0, 0.5, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S11", 0.75, 0.75, 0.75, 0.0, -0.5, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        // With dead at 1.0 alone, wind uses ±1.0 and earthquake uses ±0.667.
        loadCombinationFactorsList.Add(CreateCombination("S12", 1.0, 0.0, 0.0, 1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S13", 1.0, 0.0, 0.0, -1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S14", 1.0, 0.0, 0.0, 0.0, 0.667, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S15", 1.0, 0.0, 0.0, 0.0, -0.667, LoadCaseType.Dead, LoadCaseType.EQ));
        return loadCombinationFactorsList;
    }

    /// <summary>
    /// Builds the 13 ultimate rows used for ACI31811 and ACI31814. The row layout matches
    /// GetAci31802UltimateCombinations, but the wind factors are 0.5 and 1.0 where that table has
    /// 0.8 and 1.6. Every other factor is the same.
    /// </summary>
    private static IList<LoadCombinationFactors> GetAci31811UltimateCombinations()
    {
        List<LoadCombinationFactors> loadCombinationFactorsList = new();
        // U1 is 1.4 dead alone. Every later row uses dead at 1.2 or 0.9.
        loadCombinationFactorsList.Add(CreateCombination("U1", 1.4, 0.0, 0.0, 0.0, 0.0, new LoadCaseType[1]));
        // U2 is 1.2 dead + 1.6 live + 0.5 snow. U3 swaps the roles, giving 1.2 dead + 1.0 live +
        // 1.6 snow.
        loadCombinationFactorsList.Add(CreateCombination("U2", 1.2, 1.6, 0.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U3", 1.2, 1.0, 1.6, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // U4 and U5 keep snow at 1.6 and add wind at ±0.5 with no live.
        loadCombinationFactorsList.Add(CreateCombination("U4", 1.2, 0.0, 1.6, 0.5, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U5", 1.2, 0.0, 1.6, -0.5, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // Wind at ±1.0 is paired with 1.0 live and 0.5 snow.
        loadCombinationFactorsList.Add(CreateCombination("U6", 1.2, 1.0, 0.5, 1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U7", 1.2, 1.0, 0.5, -1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        // U8 and U9 pair earthquake at ±1.0 with 1.2 dead, 1.0 live and 0.2 snow.
        loadCombinationFactorsList.Add(CreateCombination("U8", 1.2, 1.0, 0.2, 0.0, 1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U9", 1.2, 1.0, 0.2, 0.0, -1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        // U10 to U13 lower dead to 0.9 and drop live and snow, leaving one lateral load at ±1.0.
        loadCombinationFactorsList.Add(CreateCombination("U10", 0.9, 0.0, 0.0, 1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U11", 0.9, 0.0, 0.0, -1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U12", 0.9, 0.0, 0.0, 0.0, 1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U13", 0.9, 0.0, 0.0, 0.0, -1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        return loadCombinationFactorsList;
    }

    /// <summary>
    /// Builds the 20 service rows used for ACI31811 and ACI31814. The layout matches
    /// GetAci31805ServiceCombinations; the difference is the wind factor, which is 0.6 here where
    /// that table uses 1.0. Companion rows scale the lateral factor by 0.75: 0.75 × 0.6 = 0.45 for
    /// wind and 0.75 × 0.7 = 0.525 for earthquake.
    /// </summary>
    private static IList<LoadCombinationFactors> GetAci31811ServiceCombinations()
    {
        List<LoadCombinationFactors> loadCombinationFactorsList = new();
        loadCombinationFactorsList.Add(CreateCombination("S1", 1.0, 0.0, 0.0, 0.0, 0.0, new LoadCaseType[1]));
        loadCombinationFactorsList.Add(CreateCombination("S2", 1.0, 1.0, 0.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("S3", 1.0, 0.0, 1.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // S4 combines live and snow, each at 0.75, on top of full dead load.
        loadCombinationFactorsList.Add(CreateCombination("S4", 1.0, 0.75, 0.75, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Snow));
        // Wind alone with dead uses ±0.6 and earthquake alone uses ±0.7.
        loadCombinationFactorsList.Add(CreateCombination("S5", 1.0, 0.0, 0.0, 0.6, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S6", 1.0, 0.0, 0.0, -0.6, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S7", 1.0, 0.0, 0.0, 0.0, 0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S8", 1.0, 0.0, 0.0, 0.0, -0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        // S9 to S16 carry 0.75 live and 0.75 snow with the scaled lateral factors ±0.45 (wind) or
        // ±0.525 (earthquake).
        loadCombinationFactorsList.Add(CreateCombination("S9", 1.0, 0.75, 0.75, 0.45, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S10", 1.0, 0.75, 0.75, -0.45, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S11", 1.0, 0.75, 0.75, 0.45, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S12", 1.0, 0.75, 0.75, -0.45, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S13", 1.0, 0.75, 0.75, 0.0, 0.525, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S14", 1.0, 0.75, 0.75, 0.0, -0.525, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S15", 1.0, 0.75, 0.75, 0.0, 0.525, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S16", 1.0, 0.75, 0.75, 0.0, -0.525, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        // S17 to S20 drop dead to 0.6 and keep the single lateral factors from S5 to S8.
        loadCombinationFactorsList.Add(CreateCombination("S17", 0.6, 0.0, 0.0, 0.6, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S18", 0.6, 0.0, 0.0, -0.6, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S19", 0.6, 0.0, 0.0, 0.0, 0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S20", 0.6, 0.0, 0.0, 0.0, -0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        return loadCombinationFactorsList;
    }

    /// <summary>
    /// Builds the 13 ultimate rows used for ACI31802, ACI31805 and ACI31808. Row for row it matches
    /// GetAci31811UltimateCombinations except for the wind factors: 0.8 in U4 and U5, and 1.6 in
    /// U6, U7, U10 and U11.
    /// </summary>
    private static IList<LoadCombinationFactors> GetAci31802UltimateCombinations()
    {
        List<LoadCombinationFactors> loadCombinationFactorsList = new();
        loadCombinationFactorsList.Add(CreateCombination("U1", 1.4, 0.0, 0.0, 0.0, 0.0, new LoadCaseType[1]));
        loadCombinationFactorsList.Add(CreateCombination("U2", 1.2, 1.6, 0.5, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("U3", 1.2, 1.0, 1.6, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // Snow-principal rows add wind at ±0.8, against ±0.5 in the ACI31811 table.
        loadCombinationFactorsList.Add(CreateCombination("U4", 1.2, 0.0, 1.6, 0.8, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("U5", 1.2, 0.0, 1.6, -0.8, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // Wind at ±1.6 here, against ±1.0 in the ACI31811 table. The live and snow companions are
        // unchanged.
        loadCombinationFactorsList.Add(CreateCombination("U6", 1.2, 1.0, 0.5, 1.6, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U7", 1.2, 1.0, 0.5, -1.6, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U8", 1.2, 1.0, 0.2, 0.0, 1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U9", 1.2, 1.0, 0.2, 0.0, -1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        // The reduced-dead wind pair also uses ±1.6. The earthquake pair below keeps ±1.0, as in
        // the ACI31811 table.
        loadCombinationFactorsList.Add(CreateCombination("U10", 0.9, 0.0, 0.0, 1.6, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U11", 0.9, 0.0, 0.0, -1.6, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("U12", 0.9, 0.0, 0.0, 0.0, 1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("U13", 0.9, 0.0, 0.0, 0.0, -1.0, LoadCaseType.Dead, LoadCaseType.EQ));
        return loadCombinationFactorsList;
    }

    /// <summary>
    /// Builds the 20 service rows used for ACI31805 and ACI31808. The wind factor is 1.0, and
    /// companion rows use 0.75 × 1.0 = 0.75 wind and 0.75 × 0.7 = 0.525 earthquake. The earthquake
    /// factors equal those in the ACI31811 service table.
    /// </summary>
    private static IList<LoadCombinationFactors> GetAci31805ServiceCombinations()
    {
        List<LoadCombinationFactors> loadCombinationFactorsList = new();
        loadCombinationFactorsList.Add(CreateCombination("S1", 1.0, 0.0, 0.0, 0.0, 0.0, new LoadCaseType[1]));
        loadCombinationFactorsList.Add(CreateCombination("S2", 1.0, 1.0, 0.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        loadCombinationFactorsList.Add(CreateCombination("S3", 1.0, 0.0, 1.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        loadCombinationFactorsList.Add(CreateCombination("S4", 1.0, 0.75, 0.75, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Snow));
        // Wind alone with dead is ±1.0 here, against ±0.6 in the ACI31811 service table.
        loadCombinationFactorsList.Add(CreateCombination("S5", 1.0, 0.0, 0.0, 1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S6", 1.0, 0.0, 0.0, -1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S7", 1.0, 0.0, 0.0, 0.0, 0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S8", 1.0, 0.0, 0.0, 0.0, -0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        // S9 to S12 use wind at ±0.75 with 0.75 live and 0.75 snow.
        loadCombinationFactorsList.Add(CreateCombination("S9", 1.0, 0.75, 0.75, 0.75, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S10", 1.0, 0.75, 0.75, -0.75, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S11", 1.0, 0.75, 0.75, 0.75, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S12", 1.0, 0.75, 0.75, -0.75, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S13", 1.0, 0.75, 0.75, 0.0, 0.525, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S14", 1.0, 0.75, 0.75, 0.0, -0.525, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S15", 1.0, 0.75, 0.75, 0.0, 0.525, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S16", 1.0, 0.75, 0.75, 0.0, -0.525, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        // Reduced-dead rows use 0.6 dead with wind at ±1.0 or earthquake at ±0.7.
        loadCombinationFactorsList.Add(CreateCombination("S17", 0.6, 0.0, 0.0, 1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S18", 0.6, 0.0, 0.0, -1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S19", 0.6, 0.0, 0.0, 0.0, 0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S20", 0.6, 0.0, 0.0, 0.0, -0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        return loadCombinationFactorsList;
    }

    /// <summary>
    /// Builds the 15 service rows for ACI31802 only. Dead, live, snow and wind factors are 1.0
    /// wherever they are nonzero, except dead at 0.6 in S12 to S15. Earthquake is always ±0.7.
    /// Unlike the later ACI service tables, this one has no 0.75 companion rows and no row that
    /// combines live and snow without a named lateral case.
    /// </summary>
    private static IList<LoadCombinationFactors> GetAci31802ServiceCombinations()
    {
        List<LoadCombinationFactors> loadCombinationFactorsList = new();
        loadCombinationFactorsList.Add(CreateCombination("S1", 1.0, 0.0, 0.0, 0.0, 0.0, new LoadCaseType[1]));
        loadCombinationFactorsList.Add(CreateCombination("S2", 1.0, 1.0, 0.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live));
        // S3 keeps live at 1.0 alongside snow at 1.0, where the ACI31805 and ACI31811 service
        // tables set live to zero in S3.
        loadCombinationFactorsList.Add(CreateCombination("S3", 1.0, 1.0, 1.0, 0.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow));
        // S4 to S11 keep every gravity factor at 1.0 and add one lateral load: wind at ±1.0 or
        // earthquake at ±0.7.
        loadCombinationFactorsList.Add(CreateCombination("S4", 1.0, 1.0, 1.0, 1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S5", 1.0, 1.0, 1.0, -1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S6", 1.0, 1.0, 1.0, 1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S7", 1.0, 1.0, 1.0, -1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S8", 1.0, 1.0, 1.0, 0.0, 0.7, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S9", 1.0, 1.0, 1.0, 0.0, -0.7, LoadCaseType.Dead, LoadCaseType.Live, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S10", 1.0, 1.0, 1.0, 0.0, 0.7, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S11", 1.0, 1.0, 1.0, 0.0, -0.7, LoadCaseType.Dead, LoadCaseType.Snow, LoadCaseType.EQ));
        // S12 to S15 drop dead to 0.6 and keep one lateral load with no live or snow.
        loadCombinationFactorsList.Add(CreateCombination("S12", 0.6, 0.0, 0.0, 1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S13", 0.6, 0.0, 0.0, -1.0, 0.0, LoadCaseType.Dead, LoadCaseType.Wind));
        loadCombinationFactorsList.Add(CreateCombination("S14", 0.6, 0.0, 0.0, 0.0, 0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        loadCombinationFactorsList.Add(CreateCombination("S15", 0.6, 0.0, 0.0, 0.0, -0.7, LoadCaseType.Dead, LoadCaseType.EQ));
        return loadCombinationFactorsList;
    }
}
