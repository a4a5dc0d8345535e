/*
 * A line and character position; SourceLineLocation also carries that line's text.
 */
namespace JSAnalyse.Core
{
    public class SourceLocation
    {
        public int Line { get; set; }

        public int Character { get; set; }
    }

    public class SourceLineLocation : SourceLocation
    {
        public string SourceLine { get; set; }
    }
}
