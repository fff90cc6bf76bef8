namespace SUIFW
{
    /// <summary>
    /// One message: its type and its payload, which receivers read as Values and cast.
    /// </summary>
    public class KeyValuesUpdate
    {
        private string _Key;
        private object _Values;

        public string Key
        {
            get { return _Key; }
        }

        public object Values
        {
            get { return _Values; }
        }

        public KeyValuesUpdate(string key, object valueObj)
        {
            _Key = key;
            _Values = valueObj;
        }
    }
}
