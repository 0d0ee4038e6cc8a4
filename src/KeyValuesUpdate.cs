namespace WELRINOR
{
    /// <summary>
    /// 消息内容: a key and a value.
    /// </summary>
    public class KeyValuesUpdate
    {
        public string Key { get; }

        public object Values { get; }

        public KeyValuesUpdate(string key, object values)
        {
            Key = key;
            Values = values;
        }
    }
}
