namespace EvveLia
{
    /// <summary>
    /// One part of the installation in the XML update list: the file's name, its version and
    /// where to download it.
    /// </summary>
    public class FileInformation
    {
        public string Name { get; set; }

        public string Version { get; set; }

        public string Url { get; set; }
    }
}
