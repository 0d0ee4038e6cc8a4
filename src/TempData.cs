namespace WELRINOR
{
    /// <summary>
    /// 临时数据: not saved; each battle starts a fresh Battle.
    /// </summary>
    public class TempData
    {
        public Battle Battle = new Battle();
    }
}
