/*
 * Holds the "window" identifier as a shared string constant.
 */
namespace JSAnalyse.Core.Parser
{
    public class Keyword
    {
        public const string Window = "window";
    }
}
