namespace StringProtection
{
    /// <summary>
    /// Placeholder for a code protector's string table: the hidden strings are not decoded, Get returns the id as text.
    /// </summary>
    public static class StringTable
    {
        public static string Get(int index)
        {
            return index.ToString();
        }
    }
}
