/*
 * Picks scalar factors by design code: fixed values for the codes that DesignCodeHelper.IsAciCode
 * accepts and for CSAA23394 and CSAA23304, and for CSAA23314 a factor that grows with an input
 * value. The two static MinimumFor helpers cap value at limit only when the mode matches (0 or 2).
 * They are passed as the selector to ComputeCappedFactor, so GetFactorModeZero and
 * GetFactorModeTwo differ only in which mode triggers the cap. No state is held, and every result
 * depends only on the arguments.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Units;

namespace CtiExport
{
    internal sealed class DesignCodeFactors
    {
        #region Public methods

        /// <summary>
        /// Returns min(value, limit) when mode is 0 and value unchanged otherwise; e.g. mode 0,
        /// value 300, limit 250 gives 250, while mode 1 gives 300.
        /// </summary>
        public static float MinimumForModeZero(int mode, float value, float limit)
        {
            float result = 0;
            if (mode == 0)
            {
                result = Math.Min(value, limit);
            }
            else
            {
                result = value;
            }
            return result;
        }

        /// <summary>
        /// Same as MinimumForModeZero, except that the cap applies only when mode is 2.
        /// </summary>
        public static float MinimumForModeTwo(int mode, float value, float limit)
        {
            float result = 0f;
            if (mode == 2)
            {
                result = Math.Min(value, limit);
            }
            else
            {
                result = value;
            }
            return result;
        }

        /// <summary>
        /// Returns 0 for every code other than CSAA23314, so a caller cannot tell that case apart
        /// from a computed zero.
        /// </summary>
        public float GetCsaModeFactor(DesignCodeId designCode, int mode, float value, float limit)
        {
            if (designCode != DesignCodeId.CSAA23314)
                return 0;

            return MinimumForModeTwo(mode, value, limit);
        }

        /// <summary>
        /// 0.9 for codes recognised by IsAciCode and 0.85 for all others, including every CSA
        /// edition.
        /// </summary>
        public float GetFlexureReductionFactor(DesignCodeId designCode)
        {
            if (DesignCodeHelper.IsAciCode(designCode))
                return 0.9f;
            else
                return 0.85f;
        }

        /// <summary>
        /// Only CSAA23394 gets 0.6; every other code, ACI ones included, gets 0.65.
        /// </summary>
        public float GetCompressionFactor(DesignCodeId designCode)
        {
            if (designCode == DesignCodeId.CSAA23394)
                return 0.6f;
            else
                return 0.65f;
        }

        /// <summary>
        /// ACI codes, CSAA23394 and CSAA23304 return 0.8 before ComputeCappedFactor is called, so
        /// only CSAA23314 and unlisted codes reach the capped formula.
        /// </summary>
        public float GetFactorModeTwo(DesignCodeId designCode, UnitSystem unitSystem, int mode, float value, float limit)
        {
            if (DesignCodeHelper.IsAciCode(designCode))
                return 0.8f;
            else if (designCode == DesignCodeId.CSAA23394 || designCode == DesignCodeId.CSAA23304)
                return 0.8f;
            else
                return ComputeCappedFactor(designCode, unitSystem, mode, value, limit, MinimumForModeTwo);
        }

        public float GetFactorModeZero(DesignCodeId designCode, UnitSystem unitSystem, int mode, float value, float limit)
        {
            if (DesignCodeHelper.IsAciCode(designCode))
                return 0.8f;
            else if (designCode == DesignCodeId.CSAA23394 || designCode == DesignCodeId.CSAA23304)
                return 0.8f;
            else
                return ComputeCappedFactor(designCode, unitSystem, mode, value, limit, MinimumForModeZero);
        }

        /// <summary>
        /// Like GetCsaModeFactor, but the cap is applied through the mode-0 selector.
        /// </summary>
        public float GetCsaCapFactor(DesignCodeId designCode, int mode, float value, float limit)
        {
            if (designCode != DesignCodeId.CSAA23314)
                return 0;

            return MinimumForModeZero(mode, value, limit);
        }

        /// <summary>
        /// For CSAA23314 the selector result is multiplied by 25.4 when the inputs are US customary
        /// (inches to millimetres) and fed to 0.2 + 0.002·x, capped at 0.8. For example, 200 gives
        /// 0.6 and 300 or more reaches the 0.8 cap. Codes matching no branch return 0.
        /// </summary>
        public float ComputeCappedFactor(DesignCodeId designCode, UnitSystem unitSystem, int mode, float value, float limit, Func<int, float, float, float> selector)
        {
            float factor = 0;
            if (DesignCodeHelper.IsAciCode(designCode))
            {
                factor = 0.8f;
            }
            else if (designCode == DesignCodeId.CSAA23394 || designCode == DesignCodeId.CSAA23304)
            {
                factor = 0.8f;
            }
            else if (designCode == DesignCodeId.CSAA23314)
            {
                float selected = selector(mode, value, limit);
                if (unitSystem == UnitSystem.USCustomary)
                {
                    selected *= 25.4f;
                }
                factor = Math.Min(0.2f + .002f * selected, 0.8f);
            }
            return factor;
        }
        #endregion
    }
}
