namespace EvveLia
{
    /// <summary>
    /// Command line arguments the application understands.
    /// </summary>
    public static class ApplicationArguments
    {
        /// <summary>
        /// Shuts the running instance down.
        /// </summary>
        public const string Quit = "quit";
    }
}
