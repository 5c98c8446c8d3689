/*
 * Writes the object's text form to a file, replacing any existing content, and returns true; any
 * exception gives false instead of propagating.
 */
using System;
using System.IO;

namespace App.LoadCombinationExport
{
    internal sealed class FileValueWriter : ValueWriter
    {
        public bool Write(string path, object data)
        {
            try
            {
                using (StreamWriter fileWriter = new StreamWriter(path))
                {
                    fileWriter.Write(data);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
