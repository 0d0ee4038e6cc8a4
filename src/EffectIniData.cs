namespace WELRINOR
{
    /// <summary>
    /// 特效生成数据 (queued as sent)
    /// </summary>
    public class EffectIniData
    {
    }
}
