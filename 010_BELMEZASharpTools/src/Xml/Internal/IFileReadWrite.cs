using System.IO;

namespace BELMEZA.SharpTools.Xml.Internal
{
  /// <summary>
  /// Opens and closes the streams the XML readers and writers use.
  /// </summary>
  internal interface IFileReadWrite
  {
    Stream OpenRead(string path);

    Stream OpenWrite(string path);

    void Close(Stream stream);
  }
}
