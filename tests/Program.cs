using System;
using System.IO;
using Xunit;

// The program's singletons (web service, user, operators, main window) are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Where the built program lies (the repository's bin folder).</summary>
    static class Program
    {
        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "SMSposilac.slnx")))
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                return dir;
            }
        }

        public static string Dir
        {
            get { return Path.Combine(Root, "bin"); }
        }
    }
}
