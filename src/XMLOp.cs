using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Reads an object back from an XML file, the counterpart of XML_CONSTANTS.Export_XML.
/// </summary>
public static class XMLOp
{
    public static T Deserialize<T>(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StreamReader reader = new StreamReader(path))
        {
            return (T)serializer.Deserialize(reader);
        }
    }
}
