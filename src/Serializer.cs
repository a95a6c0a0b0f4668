/*
 * Reads and writes objects as XML with XmlSerializer, closing the stream in a finally block so it
 * is released even when serializing fails; exceptions still reach the caller.
 */
using System.IO;
using System.Xml.Serialization;

namespace TORRATOR
{
    public static class Serializer
    {
        public static void WriteToXmlFile<T>(string filePath, T objectToWrite, bool append = false) where T : new()
        {
            TextWriter writer = null;
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                // With append true the XML is added to the end of an existing file instead of
                // replacing it.
                writer = new StreamWriter(filePath, append);
                serializer.Serialize(writer, objectToWrite);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        public static T ReadFromXmlFile<T>(string filePath) where T : new()
        {
            TextReader reader = null;

            try
            {
                var serializer = new XmlSerializer(typeof(T));
                reader = new StreamReader(filePath);
                return (T)serializer.Deserialize(reader);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }
    }
}
