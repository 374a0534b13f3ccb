/*
 * Converts between JSON text and plain .NET values. Deserialize parses the text with
 * System.Text.Json, and ReadValue walks the element tree recursively into
 * Dictionary<string,object>, List<object>, string, long, double and bool. Serialize goes the other
 * way, with WriteValue appending every nested value to one shared StringBuilder. Whole numbers
 * that fit in 64 bits come back as long and all other numbers as double, so callers convert with
 * Convert.ToInt32 rather than casting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

// JSON 문자열 <-> Dictionary<string,object> / List<object> / string / long / double / bool / null
public class BBJson
{
	// 올바른 JSON이 아니면 null
	public static object Deserialize(string _json)
	{
		if(_json == null)
		{
			return null;
		}
		// JsonDocument.Parse throws JsonException on malformed text, and catching it is what
		// produces null for invalid JSON. ReadValue copies every value into new objects before the
		// using block disposes the document.
		try
		{
			using(JsonDocument doc = JsonDocument.Parse(_json))
			{
				return ReadValue(doc.RootElement);
			}
		}
		catch(JsonException)
		{
			return null;
		}
	}
	
	static object ReadValue(JsonElement _element)
	{
		switch(_element.ValueKind)
		{
		case JsonValueKind.Object:
			Dictionary<string, object> dict = new Dictionary<string, object>();
			foreach(JsonProperty prop in _element.EnumerateObject())
			{
				// If the JSON repeats a key, the indexer keeps the last value instead of throwing
				// as Add would.
				dict[prop.Name] = ReadValue(prop.Value);
			}
			return dict;
		case JsonValueKind.Array:
			List<object> list = new List<object>();
			foreach(JsonElement item in _element.EnumerateArray())
			{
				list.Add(ReadValue(item));
			}
			return list;
		case JsonValueKind.String:
			return _element.GetString();
		case JsonValueKind.Number:
			long longValue;
			// For example, 42 becomes long 42, while 1.5 or 1e30 fall through to a double.
			if(_element.TryGetInt64(out longValue))
			{
				return longValue;
			}
			return _element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		}
		// The JSON null literal and any other kind not listed above return null.
		return null;
	}
	
	public static string Serialize(object _obj)
	{
		StringBuilder builder = new StringBuilder();
		WriteValue(builder, _obj);
		return builder.ToString();
	}
	
	static void WriteValue(StringBuilder _builder, object _value)
	{
		if(_value == null)
		{
			_builder.Append("null");
		}
		else if(_value is bool)
		{
			_builder.Append((bool)_value ? "true" : "false");
		}
		else if(_value is IDictionary)
		{
			_builder.Append('{');
			bool isFirst = true;
			foreach(DictionaryEntry entry in (IDictionary)_value)
			{
				if(!isFirst) _builder.Append(',');
				isFirst = false;
				// Keys are turned into text with ToString, then JsonSerializer quotes and escapes
				// them.
				_builder.Append(JsonSerializer.Serialize(entry.Key.ToString())).Append(':');
				WriteValue(_builder, entry.Value);
			}
			_builder.Append('}');
		}
		else if(_value is IList)
		{
			_builder.Append('[');
			bool isFirst = true;
			foreach(object item in (IList)_value)
			{
				if(!isFirst) _builder.Append(',');
				isFirst = false;
				WriteValue(_builder, item);
			}
			_builder.Append(']');
		}
		else if((_value.GetType().IsPrimitive && !(_value is char)) || _value is decimal)
		{
			// Numeric primitives and decimal are written with the invariant culture, so 1.5 stays
			// "1.5" and never "1,5". A char is left out of this branch so that it is written as a
			// quoted string.
			_builder.Append(Convert.ToString(_value, CultureInfo.InvariantCulture));
		}
		else
		{
			// Everything else, including strings, chars and enums, is written as the escaped JSON
			// string of its ToString(). An enum that is not converted first is therefore written
			// as its name, not its number.
			_builder.Append(JsonSerializer.Serialize(_value.ToString()));
		}
	}
}
