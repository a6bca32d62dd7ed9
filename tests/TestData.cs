using System;
using System.IO;

// WinForms under Mono, timing of retries and the target stand-ins do not bear test classes running at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Toolkit.Tests
{
    /// <summary>
    /// Finds the files under a test area's Data folder beside the test assembly (xunit may run a shadow copy).
    /// </summary>
    internal static class TestData
    {
        internal static readonly string Folder = System.IO.Path.GetDirectoryName(new Uri(typeof(TestData).Assembly.CodeBase).LocalPath);

        internal static string Path(string area, string file)
        {
            return System.IO.Path.Combine(Folder, area, "Data", file);
        }
    }
}
