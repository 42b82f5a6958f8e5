using System;
using System.IO;
using System.Xml.Serialization;

namespace Citrix_TerminalServer_Config
{
    /// <summary>
    /// Reads and writes objects as XML files.
    /// </summary>
    public static class cXML_Serializer
    {
        /// <summary>
        /// Writes obj as XML to fileName.
        /// </summary>
        public static void XMLSerialize(object obj, string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(obj.GetType()).Serialize(stream, obj);
            }
        }

        /// <summary>
        /// Reads a T from the XML file; returns null if the file cannot be read or is no T.
        /// </summary>
        public static object XMLDeSerialize<T>(string fileName)
        {
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    return new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
