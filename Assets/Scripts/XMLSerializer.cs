/*
 * Reads and writes objects as XML with XmlSerializer, from a file path or, in DeserializeObject2,
 * from text already in memory.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Xml.Serialization;

public class XMLSerializer {
	
	public static T DeserializeObject<T> (string path) {
		using(StreamReader reader = new StreamReader(path, Encoding.UTF8)){
			return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
		}
	}
	
	// Text that is not such an XML document gives null (default).
	public static T DeserializeObject2<T> (string xmlText) {
		try {
			// A leading byte-order mark, as text from a UTF-8 file may carry, is stripped before
			// parsing.
			using(StringReader reader = new StringReader(xmlText.TrimStart('\uFEFF'))){
				return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
			}
		} catch(System.InvalidOperationException e) {
			Debug.LogWarning("XMLSerializer: " + e.Message);
			return default(T);
		}
	}
	
	public static void SerializeObject<T> (T obj, string path) {
		// Overwrites the file, writing UTF-8 without a byte-order mark.
		using(StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(false))){
			new XmlSerializer(typeof(T)).Serialize(writer, obj);
		}
	}
}
