/*
 * Reads processor information through WMI. GetProperty runs a "select * from" query on a WMI class
 * and returns the first property with the requested name. GetManufacturer caches the
 * Win32_Processor Manufacturer value in a static field, and IsAMDProcessor compares that value.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Helpers
{
    using System;
    using System.Linq;
    using System.Management;
    using System.Text.RegularExpressions;
    using Microsoft.VisualBasic;

    public static class CpuInfo
    {
        /// <summary>
        /// The cached manufacturer string, filled on first successful lookup.
        /// </summary>
        private static string cpuManufacturer;

        public static string GetManufacturer()
        {
            // Only a non-blank value counts as cached. A null or blank result is queried again on
            // the next call.
            if (!string.IsNullOrWhiteSpace(cpuManufacturer))
            {
                return cpuManufacturer;
            }

            GetProperty("Win32_Processor", "Manufacturer", out cpuManufacturer);

            return cpuManufacturer;
        }

        public static bool IsAMDProcessor()
        {
            // The comparison is ordinal and case-sensitive against the processor's reported vendor
            // string.
            return string.Equals(GetManufacturer(), "AuthenticAMD", StringComparison.Ordinal);
        }

        public static bool GetProperty(string key, string propertyName, out string value)
        {
            value = null;

            // The key is concatenated into the WQL query, so it is restricted to word characters.
            // Any other key returns false without querying.
            if (string.IsNullOrEmpty(key) || !Regex.IsMatch(key, @"^\w+$"))
            {
                return false;
            }

            using (var searcher = new ManagementObjectSearcher("select * from " + key))
            {
                using (var mOC = searcher.Get())
                {
                    // Only the first object with a matching property is used. On machines with
                    // several processors, the first one returned decides the value.
                    foreach (ManagementBaseObject memObj in mOC)
                    {
                        foreach (PropertyData p in memObj.Properties)
                        {
                            if (p.Name != propertyName)
                            {
                                continue;
                            }

                            // This returns true even when the property exists but its value is
                            // null, in which case value stays null.
                            value = p.Value?.ToString();
                            return true;
                        }
                    }
                }
            }

            return false;
        }
    }
}
