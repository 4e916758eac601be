/*
 * Waits for a running process to exit, then moves every file from an update folder into an install
 * folder, replacing existing files. It then starts EvveLia.exe from the install folder and deletes
 * the update folder. Arguments are the update folder, install folder and process id, in that
 * order.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace DrametraUpdater
{
    class Program
    {
        static void Main(string[] args)
        {
            // With any other argument count the program does nothing.
            if (args.Length == 3)
            {
                try
                {
                    Console.WriteLine("Wait please. Drametra is updating and will be restarting automatically");
                    Process proc;
                    // If the id doesn't parse or no such process runs, the error is ignored and
                    // the update goes ahead at once.
                    try
                    {
                        proc = Process.GetProcessById(int.Parse(args[2]));
                        if (proc != null)
                        {
                            proc.WaitForExit();
                        }
                    }
                    catch
                    {}

                    DirectoryInfo updatePath = new DirectoryInfo(args[0]);
                    DirectoryInfo drametraPath = new DirectoryInfo(args[1]);
                    string targetPath;

                    foreach (var file in updatePath.GetFiles("*", SearchOption.AllDirectories))
                    {                 
                        // Files in subfolders go to the same subfolders of the install folder.
                        targetPath = Path.Combine(drametraPath.FullName, file.FullName.Substring(updatePath.FullName.Length).TrimStart(Path.DirectorySeparatorChar));
                        Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                        // MoveTo fails on an existing target, so the old file is removed first.
                        if (File.Exists(targetPath))
                        {
                            File.Delete(targetPath);
                        }
                        file.MoveTo(targetPath);
                    }
                    Process.Start(Path.Combine(args[1], "EvveLia.exe"));
                    // Every file has been moved; the now empty subfolders go with it.
                    Directory.Delete(updatePath.FullName, true);
                    
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    // Keeps the console open until a key is pressed, so the error can be read.
                    Console.ReadKey();
                }
            }
        }
    }
}
