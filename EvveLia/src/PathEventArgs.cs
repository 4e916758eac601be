using System;

namespace EvveLia
{
    /// <summary>
    /// Carries the folder or file that an event is about.
    /// </summary>
    public class PathEventArgs : EventArgs
    {
        public PathEventArgs(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}
