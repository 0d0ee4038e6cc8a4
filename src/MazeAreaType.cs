/*
 * Kinds of maze area; None is the default value, so a new tile starts with no kind.
 */
namespace WELRINOR
{
    /// <summary>
    /// 区域类型
    /// </summary>
    public enum MazeAreaType
    {
        None,
        Monster,
        Elite,
        Boss
    }
}
