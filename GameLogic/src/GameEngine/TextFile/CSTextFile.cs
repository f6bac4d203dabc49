using System.Collections;
using System.IO;
using System.Text;

namespace GameEngine.TextFile
{
    /// <summary>
    /// Small UTF-8 text files of one record per line, kept in a folder the caller gives (the
    /// login records live under Application.persistentDataPath).
    /// </summary>
    public class CSTextFile
    {
        /// <summary>
        /// Appends sInfo as one line, creating the folder and the file when they do not exist.
        /// </summary>
        public static void CreateFile(string sPath, string sName, string sInfo)
        {
            Directory.CreateDirectory(sPath);
            using (StreamWriter sw = new StreamWriter(Path.Combine(sPath, sName), true, new UTF8Encoding(false)))
            {
                sw.WriteLine(sInfo);
            }
        }

        /// <summary>
        /// The file's lines as strings, or null when the file does not exist.
        /// </summary>
        public static ArrayList LoadFile(string sPath, string sName)
        {
            string sFile = Path.Combine(sPath, sName);
            if (!File.Exists(sFile))
            {
                return null;
            }

            ArrayList arrLines = new ArrayList();
            using (StreamReader sr = new StreamReader(sFile, Encoding.UTF8))
            {
                string sLine;
                while ((sLine = sr.ReadLine()) != null)
                {
                    arrLines.Add(sLine);
                }
            }
            return arrLines;
        }

        /// <summary>
        /// Deletes the file if it exists.
        /// </summary>
        public static void DeleteFile(string sPath, string sName)
        {
            string sFile = Path.Combine(sPath, sName);
            if (File.Exists(sFile))
            {
                File.Delete(sFile);
            }
        }
    }
}
