/*
 * Holds a file path and its text, either read from disk by the one-argument constructor or
 * supplied directly by the other.
 */
using System.IO;

namespace JSAnalyse.Core
{
    public class JavascriptFileInfo
    {
        public string File { get; set; }
        public string FileContent { get; private set; }
        
        public JavascriptFileInfo(string file)
        {
            this.File = file;
            this.FileContent = this.GetFileContent(file);
        }

        public JavascriptFileInfo(string file, string fileContent)
        {
            this.File = file;
            this.FileContent = fileContent;
        }

        /// <summary>
        /// Returns an empty string, not null or an exception, when the file does not exist.
        /// </summary>
        private string GetFileContent(string file)
        {
            string fileContent = string.Empty;

            if (System.IO.File.Exists(file))
            {
                fileContent = System.IO.File.ReadAllText(file);
            }

            return fileContent;
        }
    }
}
