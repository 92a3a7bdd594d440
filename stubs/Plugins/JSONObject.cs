// Stand-in for the JSONObject script package: a JSON tree read and written with System.Text.Json.
// An object keeps its field names in m_keys and its values, in the same order, in list.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type;
	public List<JSONObject> list = new List<JSONObject>();
	List<string> m_keys = new List<string>();
	public string str;

	// The JSON text of a number or a bool.
	string m_raw;

	public JSONObject(Type t)
	{
		type = t;
	}

	/// <summary>
	/// Text that is empty or not JSON gives a NULL object.
	/// </summary>
	public JSONObject(string json)
	{
		if (string.IsNullOrEmpty(json))
			return;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				Read(doc.RootElement);
			}
		}
		catch (JsonException)
		{
			type = Type.NULL;
		}
	}

	JSONObject(JsonElement e)
	{
		Read(e);
	}

	void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			type = Type.OBJECT;
			foreach (JsonProperty p in e.EnumerateObject())
			{
				m_keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			foreach (JsonElement item in e.EnumerateArray())
			{
				list.Add(new JSONObject(item));
			}
			break;
		case JsonValueKind.String:
			type = Type.STRING;
			str = e.GetString();
			break;
		case JsonValueKind.Number:
			type = Type.NUMBER;
			m_raw = e.GetRawText();
			break;
		case JsonValueKind.True:
		case JsonValueKind.False:
			type = Type.BOOL;
			m_raw = e.GetRawText();
			break;
		default:
			type = Type.NULL;
			break;
		}
	}

	/// <summary>
	/// The value of the named field, or null when there is none.
	/// </summary>
	public JSONObject GetField(string name)
	{
		int index = m_keys.IndexOf(name);
		return index < 0 ? null : list[index];
	}

	public void AddField(string name, string val)
	{
		JSONObject field = new JSONObject(Type.STRING);
		field.str = val;
		m_keys.Add(name);
		list.Add(field);
	}

	public override string ToString()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
			{
				Write(writer);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	void Write(Utf8JsonWriter writer)
	{
		switch (type)
		{
		case Type.OBJECT:
			writer.WriteStartObject();
			for (int i = 0; i < list.Count; i++)
			{
				writer.WritePropertyName(m_keys[i]);
				list[i].Write(writer);
			}
			writer.WriteEndObject();
			break;
		case Type.ARRAY:
			writer.WriteStartArray();
			foreach (JSONObject item in list)
			{
				item.Write(writer);
			}
			writer.WriteEndArray();
			break;
		case Type.STRING:
			writer.WriteStringValue(str);
			break;
		case Type.NUMBER:
		case Type.BOOL:
			writer.WriteRawValue(m_raw);
			break;
		default:
			writer.WriteNullValue();
			break;
		}
	}
}
