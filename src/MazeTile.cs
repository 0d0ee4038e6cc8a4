/*
 * Holds one maze area's config id and its kind.
 */
namespace WELRINOR
{
    /// <summary>
    /// 关卡区域
    /// </summary>
    public class MazeTile
    {
        public int AreaId;
        public MazeAreaType AreaType;
    }
}
