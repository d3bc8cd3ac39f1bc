using System.IO;
using System.Xml.Serialization;

namespace Seagull.BtSystem.Serialize
{
	/// <summary>
	/// XML text of the data classes that go between the clients and the data service.
	/// </summary>
	public static class XmlText
	{
		public static string Serialize<T>(T value)
		{
			using (StringWriter writer = new StringWriter())
			{
				new XmlSerializer(typeof(T)).Serialize(writer, value);
				return writer.ToString();
			}
		}

		public static T Deserialize<T>(string xml)
		{
			using (StringReader reader = new StringReader(xml))
				return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}
}
