/*
 * Gives a snap agent read-only text for snap feedback.
 */
namespace IXVOTEC.MSRP.EditorFramework
{
    public interface ISnapAgentFeedback
    {
        string SnapText { get; }
    }
}
