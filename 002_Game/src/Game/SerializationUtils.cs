/*
 * Static helpers that save and load objects of type T as binary, XML or JSON, to and from files,
 * streams or strings. Every XML read goes through CreateSafeXmlReader, which ignores DTDs and
 * resolves nothing external. File-based readers return null when the file does not exist. Binary
 * reads use as, so a type mismatch gives null, while XML reads cast directly and throw.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using JsonFx.Json;

using Debug = UnityEngine.Debug;

namespace Game
{
    public static class SerializationUtils<T> where T : class
    {
        public static void Serialize(T toSerialize, string fileName)
        {
            // FileMode.Create overwrites an existing file.
            FileStream stream = new FileStream(fileName, FileMode.Create);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, toSerialize);
            stream.Close();
        }

        public static T Deserialize(Stream input)
        {
            T result = null;
            BinaryFormatter formatter = new BinaryFormatter();
            result = formatter.Deserialize(input) as T;
            // The caller's stream is closed here and cannot be reused.
            input.Close();
            return result;
        }

        public static T Deserialize(string fileName)
        {
            T result = null;
            if (File.Exists(fileName))
            {
                FileStream stream = File.OpenRead(fileName);
                BinaryFormatter formatter = new BinaryFormatter();
                result = formatter.Deserialize(stream) as T;
                stream.Close();
            }

            return result;
        }

        public static void SerializeXml(T toSerialize, string fileName, System.Type[] extraTypes)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T), extraTypes);
            // Writes UTF-8 without a byte order mark, with CRLF line endings.
            StreamWriter outFile = new StreamWriter(new FileStream(fileName, FileMode.Create), new UTF8Encoding(false));
            outFile.NewLine = "\r\n";
            serializer.Serialize(outFile, toSerialize);
            outFile.Close();
        }

        public static string SerializeXml(T toSerialize, System.Type[] extraTypes)
        {
            // Uses the object's runtime type, unlike the file overload's typeof(T), so a derived
            // instance serializes without being listed in extraTypes. A null object throws.
            XmlSerializer serializer = new XmlSerializer(toSerialize.GetType(), extraTypes);
            using (StringWriter textWriter = new StringWriter())
            {
                serializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString();
            }
        }

        public static T DeserializeXml(Stream input, System.Type[] extraTypes)
        {
            T result = null;
            XmlSerializer serializer = new XmlSerializer(typeof(T), extraTypes);
            // The input stream is not closed by this method.
            result = (T)serializer.Deserialize(CreateSafeXmlReader(new StreamReader(input, new UTF8Encoding(false))));
            return result;
        }

        public static T DeserializeXmlString(string contents, System.Type[] extraTypes)
        {
            T result = null;
            XmlSerializer serializer = new XmlSerializer(typeof(T), extraTypes);
            // Malformed XML throws; IsValidVersion in QualitySourcesContainer relies on catching
            // that.
            result = (T)serializer.Deserialize(CreateSafeXmlReader(new StringReader(contents)));

            return result;
        }

        public static T DeserializeXml(string fileName, System.Type[] extraTypes)
        {
            T result = null;
            if (File.Exists(fileName))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T), extraTypes);
                // Encoding.UTF8 still detects a byte order mark, so files with or without one are
                // read.
                using (StreamReader reader = new StreamReader(new FileStream(fileName, FileMode.Open), Encoding.UTF8))
                {
                    result = (T)serializer.Deserialize(CreateSafeXmlReader(reader));
                }
            }
            return result;
        }

        public static void SerializeXmlWithTypes(T toSerialize, string fileName)
        {
        }

        public static T DeserializeXmlWithTypes(string fileName)
        {
            T result = null;
            if (File.Exists(fileName))
            {
            }
            return result;
        }

        public static void SerializeJson(T toSerialize, string fileName)
        {
            // StreamWriter's default encoding is UTF-8 without a byte order mark.
            StreamWriter outFile = new StreamWriter(new FileStream(fileName, FileMode.Create));
            outFile.NewLine = "\r\n";

            JsonWriterSettings settings = new JsonWriterSettings();
            // Makes JsonFx honour XmlSerializer attributes such as XmlIgnore, so JSON and XML skip
            // the same members.
            settings.UseXmlSerializationAttributes = true;
            settings.PrettyPrint = true;
            // Type hints are written under "__type" so polymorphic members can be rebuilt;
            // DeserializeJson must use the same name.
            settings.TypeHintName = "__type";

            JsonWriter writer = new JsonWriter(outFile, settings);
            writer.Write(toSerialize);

            outFile.Close();
        }

        public static T DeserializeJson(string fileName)
        {
            T result = null;
            if (File.Exists(fileName))
            {
                JsonReaderSettings settings = new JsonReaderSettings();
                settings.TypeHintName = "__type";

                StreamReader inFile = new StreamReader(new FileStream(fileName, FileMode.Open));
                JsonReader reader = new JsonReader(inFile, settings);
                result = reader.Deserialize<T>();

                inFile.Close();
            }
            return result;
        }

        private static XmlReader CreateSafeXmlReader(TextReader input)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // A DOCTYPE is skipped rather than rejected, and with no resolver no external entity
            // or schema is fetched.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            return XmlReader.Create(input, settings);
        }
    }
}
