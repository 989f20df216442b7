namespace MIVEFEN.F260.Cryptography
{
    /// <summary>
    /// In an unset value, v is 0 and sig is null.
    /// </summary>
    public struct SignedVersion
    {
        public int v; // version
        public string sig; // signed hash payload
    }
}
