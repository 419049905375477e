/*
 * Reads and writes objects as XML files with XmlSerializer; each call opens the file at the given
 * path and closes it before returning.
 */
using System.Xml.Serialization;
using System.IO;

namespace Iconifier
{
    public static class SerializationHelper
    {
        public static T Deserialize<T>(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (FileStream fs = new FileStream(path, FileMode.Open))
            {
                return (T)serializer.Deserialize(fs);
            }
        }
        public static void Serialize(object obj, string path)
        {
            // Uses the object's runtime type, so public members of a derived type are written too.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                serializer.Serialize(fs, obj);
            }
        }
    }
}
