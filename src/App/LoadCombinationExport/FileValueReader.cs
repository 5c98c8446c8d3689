/*
 * Returns a file's whole text; any exception while opening or reading gives an empty string, so a
 * failed read looks the same as an empty file.
 */
using System;
using System.IO;

namespace App.LoadCombinationExport
{
    internal sealed class FileValueReader : ValueReader
    {
        public Object Read(string path)
        {
            try
            {
                using (StreamReader fileReader = new StreamReader(path))
                {
                    return fileReader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
