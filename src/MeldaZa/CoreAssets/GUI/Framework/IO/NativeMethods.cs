using System.Text;
using Vanara.PInvoke;

namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    /// <summary>
    /// File associations of the shell.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The associated string (for example the executable) of a file extension, or null when there is none.
        /// </summary>
        internal static string QueryAssociation(ShlwApi.ASSOCSTR association, string extension)
        {
            uint length = 0;
            ShlwApi.AssocQueryString(ShlwApi.ASSOCF.ASSOCF_NOTRUNCATE, association, extension, null, null, ref length);
            if (length == 0)
            {
                return null;
            }

            var text = new StringBuilder((int)length);
            return ShlwApi.AssocQueryString(ShlwApi.ASSOCF.ASSOCF_NOTRUNCATE, association, extension, null, text, ref length).Succeeded ? text.ToString() : null;
        }
    }
}
