/*
 * Pairs a file name with a line-and-character position where a dependency occurs.
 */
namespace JSAnalyse.Core
{
    public class DependencyInfo
    {
        public string File { get; set; }
        public SourceLineLocation DependencySourceLocation { get; set; }
        
        public DependencyInfo(string file, int line, int character)
        {
            // The position is always wrapped in a fresh SourceLineLocation.
            this.DependencySourceLocation = new  SourceLineLocation {Line = line, Character = character};
            this.File = file;
        }
    }
}
