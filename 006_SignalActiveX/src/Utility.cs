/*
 * Two file helpers: one reads a whole text file into a string, and the other writes a string to a
 * file and reports whether the write worked.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SignalActiveX
{
    public static class Utility
    {
        public  static string GetTemplateString(string filePath)
        {
            string sVal = string.Empty;
            StreamReader sr = null;

            try
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    sr = File.OpenText(filePath);

                    if (sr != null)
                    {
                        sVal = sr.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            {
                // A failed open or read gives an empty string, as does a null or empty path, so
                // callers cannot tell a missing file from an empty one.
                sVal = string.Empty;
            }
            finally
            {

                if (sr!= null)
                {
                    sr.Close();
                }
                if (sr != null)
                {
                    sr.Dispose() ;
                }
            }

            return sVal;
        }

        public static bool CreateDataFile(string filecontent,string filePath)
        {
            bool bVal = true;


            // The writer is created outside the try, so a bad path throws to the caller instead of
            // returning false. An existing file is overwritten.
            StreamWriter sw = new StreamWriter(filePath);
            try
            {
                sw.Write(filecontent);

            }
            catch
            {
                bVal= false;
            }
            finally
            {
                // Close the instance of streamwriter
                sw.Close();
                sw.Dispose();
                

            }
            return bVal;
        }



    }
}
