/*
 * Material formulas per design code: concrete modulus, an equivalent stress-block stress, the beta
 * factor, strain limits and steel modulus, plus two validators that return numeric error codes,
 * with 0 meaning pass. The CSA branches work in MPa, converting US customary input by 6.895 (ksi
 * to MPa) and back where needed. The ACI beta branch instead converts SI input to ksi with
 * 0.145033. A code matching no switch case leaves the result at 0. No state is shared between the
 * methods.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Units;
using System;

namespace CtiExport
{
    internal sealed class DesignCodeFormulas
    {
        #region Public methods

        /// <summary>
        /// A non-positive fc returns 0 before any square root is taken. For the CSA codes fc is
        /// converted to MPa, 3517.51·√fc + 7354.864 is evaluated, and the result is converted back;
        /// e.g. fc = 25 MPa gives about 24942.
        /// </summary>
        public float ComputeConcreteModulus(DesignCodeId designCode, UnitSystem unitSystem, float fc)
        {
            float result = 0f;
            if (fc <= 0)
                return 0;

            switch (designCode)
            {
                case DesignCodeId.CSAA23394:
                case DesignCodeId.CSAA23304:
                case DesignCodeId.CSAA23314:
                    if (unitSystem == UnitSystem.USCustomary)
                        fc = fc * 6.895f;
                    result = 3517.51f * SquareRoot(fc) + 7354.864f;
                    if (unitSystem == UnitSystem.USCustomary)
                        result = result / 6.895f;
                    break;

                case DesignCodeId.ACI31802:
                case DesignCodeId.ACI31805:
                case DesignCodeId.ACI31808:
                case DesignCodeId.ACI31811:
                case DesignCodeId.ACI31814:
                    // 1802.5·√fc for US customary input and 4700·√fc otherwise; e.g. 4 ksi gives
                    // 3605 and 25 MPa gives 23500.
                    if (unitSystem == UnitSystem.USCustomary)
                        result = 1802.5f * SquareRoot(fc);
                    else
                        result = 4700 * SquareRoot(fc);
                    break;
            }
            return result;
        }

        public float ComputeStressBlockFactor(DesignCodeId designCode, UnitSystem unitSystem, float fc)
        {
            float result = 0f;
            if (fc <= 0)
                return 0;

            switch (designCode)
            {
                case DesignCodeId.CSAA23394:
                case DesignCodeId.CSAA23304:
                case DesignCodeId.CSAA23314:
                    {
                        // The factor 0.85 − 0.0015·fc (fc in MPa) is floored at 0.67 and then
                        // multiplied by fc in the caller's units. For example, 30 MPa gives
                        // 0.805·30 = 24.15; the floor applies above 120 MPa.
                        result = 0.85f - 0.0015f * fc * (unitSystem == UnitSystem.USCustomary ? 6.895f : 1.0f);
                        if (result < 0.67f)
                            result = 0.67f;
                        result *= fc;
                    }
                    break;

                case DesignCodeId.ACI31802:
                case DesignCodeId.ACI31805:
                case DesignCodeId.ACI31808:
                case DesignCodeId.ACI31811:
                case DesignCodeId.ACI31814:
                    result = 0.85f * fc;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Unlike the other two formulas, only an fc of exactly zero returns early, so a negative
        /// fc still goes through the switch.
        /// </summary>
        public float ComputeBetaFactor(DesignCodeId designCode, UnitSystem unitSystem, float fc)
        {
            float result = 0f;
            if (fc == 0f)
                return 0f;

            switch (designCode)
            {
                case DesignCodeId.CSAA23394:
                case DesignCodeId.CSAA23304:
                case DesignCodeId.CSAA23314:
                    // 0.97 − 0.0025·fc with fc in MPa, floored at 0.67; e.g. 40 MPa gives 0.87.
                    result = 0.97f - .0025f * fc * (unitSystem == UnitSystem.USCustomary ? 6.895f : 1.0f);
                    if (result < 0.67f)
                        result = 0.67f;
                    break;

                case DesignCodeId.ACI31802:
                case DesignCodeId.ACI31805:
                case DesignCodeId.ACI31808:
                case DesignCodeId.ACI31811:
                case DesignCodeId.ACI31814:
                    // Works in ksi: 1.05 − 0.05·fc, clamped to [0.65, 0.85]. For example, 5 ksi
                    // gives 0.80, 4 ksi or less clamps to 0.85, and 8 ksi or more clamps to 0.65.
                    result = 1.05f - 0.05f * fc * (unitSystem == UnitSystem.SIMetric ? 0.145033f : 1.0f);
                    if (result < 0.65f)
                        result = 0.65f;
                    else if (result > 0.85f)
                        result = 0.85f;
                    break;
            }
            return result;
        }

        public float GetConcreteStrainLimit(DesignCodeId designCode)
        {
            // 0.0035 for the three CSA codes and 0.003 for every other code.
            float limit = 0.003f;
            if (designCode == DesignCodeId.CSAA23394 || designCode == DesignCodeId.CSAA23304 || designCode == DesignCodeId.CSAA23314)
                limit = 0.0035f;

            return limit;
        }

        /// <summary>
        /// Falls back to 0.002 when the denominator is zero or negative. For ACI codes any ratio of
        /// 0.005 or more is also reset to 0.002, so 0.006 becomes 0.002 while 0.004 is kept.
        /// </summary>
        public float ComputeStrainRatio(float numerator, float denominator, DesignCodeId designCode)
        {
            float ratio = 0.002f;
            if (denominator > 0f)
                ratio = numerator / denominator;
            if (DesignCodeHelper.IsAciCode(designCode) && ratio >= 0.005f)
                ratio = 0.002f;
            return ratio;
        }

        /// <summary>
        /// 29000 for US customary (ksi) and 200000 for any other unit system (MPa).
        /// </summary>
        public float GetSteelModulus(UnitSystem unitSystem)
        {
            if (unitSystem == UnitSystem.USCustomary)
                return 29000.0f;

            return 200000.0f;
        }

        /// <summary>
        /// Returns 286 when check is true and strain lies outside the open interval (0, 0.005);
        /// otherwise returns 0. With check false the strain is not examined.
        /// </summary>
        public int ValidateStrainLimit(float strain, bool check)
        {
            bool isValid = true;
            int errorCode = 0;
            if (check)
            {
                isValid &= strain > 0 && strain < 0.005f ? true : false;
                if (!isValid)
                {
                    errorCode = 286;
                    return errorCode;
                }
            }
            return errorCode;
        }

        /// <summary>
        /// Returns 301 unless value is at least 0.25 (scaled by 6.895 to about 1.724 for SI) and at
        /// most maximum. The non-short-circuit &amp; evaluates both comparisons.
        /// </summary>
        public int ValidateRatioRange(float value, float maximum, UnitSystem unitSystem)
        {
            int errorCode = 0;

            int isValid = 1;
            isValid = isValid & (value >= 0.25f * (unitSystem == UnitSystem.SIMetric ? 6.895f : 1.0f) ? 1 : 0) & (value <= maximum ? 1 : 0);
            if (isValid == 0)
                errorCode = 301;

            return errorCode;
        }

        /// <summary>
        /// Computes in double and narrows back to float; Math.Sqrt gives NaN for negative input,
        /// which ComputeConcreteModulus avoids by returning 0 for fc &lt;= 0.
        /// </summary>
        public float SquareRoot(float value)
        {
            return (float)Math.Sqrt((double)value);
        }
        #endregion
    }
}
