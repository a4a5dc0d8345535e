/*
 * Holds a class name and an optional member name.
 */
namespace JSAnalyse.Core
{
    public class IdentifierInfo
    {
        public string ClassName { get; set; }
        public string Member { get; set; }
        
        public IdentifierInfo(string className, string member)
        {
            this.ClassName = className;
            this.Member = member;
        }

        /// <summary>
        /// Class-only form: Member is explicitly null, so callers must expect null there.
        /// </summary>
        public IdentifierInfo(string className)
        {
            this.ClassName = className;
            this.Member = null;
        }
    }
}
