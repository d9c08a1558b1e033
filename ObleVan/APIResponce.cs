namespace ObleVan
{
    /// <summary>
    /// The licence server's answer to one command.
    /// </summary>
    public class APIResponce
    {
        public bool HadConnectError;
        public bool Success;
        public long SecondsRemaining;
        public string Key;
    }
}
