namespace RuntimeProtection
{
    /// <summary>
    /// Placeholder for a code protector's runtime guard: does nothing.
    /// </summary>
    public static class Guard
    {
        public static void Initialize()
        {
        }
    }
}
