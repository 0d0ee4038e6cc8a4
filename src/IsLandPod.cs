/*
 * Message content for an island click: the island's id and its seed.
 */
namespace WELRINOR
{
    /// <summary>
    /// 点击岛屿消息内容
    /// </summary>
    public class IsLandPod
    {
        public int IsLandId;
        public ulong IsLandSeed;
    }
}
