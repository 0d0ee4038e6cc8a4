/*
 * Holds one island's id, its starting seed and whether it is locked.
 */
namespace WELRINOR
{
    /// <summary>
    /// 岛屿
    /// </summary>
    public class CityIsLand
    {
        public int IsLandId;
        public ulong IniSeed;
        public CityIsLandState IsLandState;
    }
}
