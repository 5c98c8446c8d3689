// Stand-in for Vanara.PInvoke.ShlwApi (not served): no file association registry, so every query finds none.
using System;
using System.Text;

namespace Vanara.PInvoke
{
    public static class ShlwApi
    {
        [Flags]
        public enum ASSOCF : uint { ASSOCF_NONE = 0, ASSOCF_NOTRUNCATE = 0x20 }

        public enum ASSOCSTR { ASSOCSTR_COMMAND = 1, ASSOCSTR_EXECUTABLE, ASSOCSTR_FRIENDLYDOCNAME, ASSOCSTR_FRIENDLYAPPNAME }

        /// <summary>Answers "no association" (HRESULT_FROM_WIN32(ERROR_NO_ASSOCIATION)).</summary>
        public static HRESULT AssocQueryString(ASSOCF flags, ASSOCSTR str, string pszAssoc, string pszExtra, StringBuilder pszOut, ref uint pcchOut)
        {
            pcchOut = 0;
            return unchecked((int)0x80070483);
        }
    }
}
