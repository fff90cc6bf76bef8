namespace SUIFW
{
    /// <summary>
    /// One message: its type and its payload, which receivers read as Values and cast.
    /// </summary>
    public class KeyValuesUpdate
    {
        private object _Values;

        public object Values
        {
            get { return _Values; }
        }

        public KeyValuesUpdate(string key, object valueObj)
        {
            _Values = valueObj;
        }
    }
}
