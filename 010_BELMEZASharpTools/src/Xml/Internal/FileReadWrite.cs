using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace BELMEZA.SharpTools.Xml.Internal
{
  /// <summary>
  /// This is a thin pass-through to the file system, so it is excluded from coverage.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal class FileReadWrite : IFileReadWrite
  {
    public Stream OpenRead(string path)
    {
      return File.OpenRead(path);
    }

    public Stream OpenWrite(string path)
    {
      // If the file already exists, it is truncated before writing.
      // No bytes from the previous content remain.
      return new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);
    }

    public void Close(Stream stream)
    {
      // The stream is closed on behalf of whoever opened it.
      stream.Close();
    }
  }
}
