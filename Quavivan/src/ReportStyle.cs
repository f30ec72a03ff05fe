/*
 * Declares the report layout kinds and a delegate that opens one or more files.
 */
namespace Quavivan
{
    public enum ReportStyle
    {
        ChromCur,
        ChromAll,
        SpecSingle,
        SpecComb,
        CombRlt,
        Summary,
        Evaluate
    }

    public delegate void OpenFileHandler(params string[] files);
}
