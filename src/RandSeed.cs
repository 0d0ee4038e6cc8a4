namespace WELRINOR
{
    /// <summary>
    /// 随机种子
    /// </summary>
    public class RandSeed
    {
        public ulong Seed;

        /// <summary>
        /// Picks a new non-zero seed.
        /// </summary>
        public void iniSeed()
        {
            Seed = (ulong)System.Random.Shared.NextInt64(1, long.MaxValue);
        }
    }
}
