/*
 * Reads the OptiCAN device database. The parameterless call builds the path of OptiCANDevices.xml
 * in the executable's folder and hands it to the overload, which deserializes the file with
 * XmlSerializer.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace OptiCAN
{
    public class Util
    {
        /// <summary>
        /// Loads OptiCANDevices.xml from the program's folder; null when it is missing or cannot be
        /// read.
        /// </summary>
        public static OptiCANDevices GetDeviceDatabase()
        {
            return GetDeviceDatabase(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "OptiCANDevices.xml"));
        }

        public static OptiCANDevices GetDeviceDatabase(string path)
        {
            // Any exception, whether from opening the file or from a malformed document, ends in
            // null, so a caller passing its own path must check the result too.
            try
            {
                // The stream is opened read-only, and the using block closes it even when
                // deserializing throws.
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    return (OptiCANDevices)new XmlSerializer(typeof(OptiCANDevices)).Deserialize(stream);
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
