namespace JSAnalyse.Core.Interfaces
{
    /// <summary>
    /// Decides whether a file may depend on another file.
    /// </summary>
    public interface IAllowedDependencies
    {
        bool IsAllowed(string file, string dependencyFile);
    }
}
