// Replacement for the JSONObject library: the constructor the scripts call, the string indexer,
// list, str and n; the parsing is handed to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

public class JSONObject
{
	readonly Dictionary<string, JSONObject> fields = new Dictionary<string, JSONObject>();
	public List<JSONObject> list = new List<JSONObject>();
	public string str;
	public float n;

	public JSONObject(string text, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
		: this(JsonDocument.Parse(text).RootElement) { }

	JSONObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
		case JsonValueKind.Object:
			foreach (JsonProperty p in element.EnumerateObject())
				fields[p.Name] = new JSONObject(p.Value);
			list = fields.Values.ToList();
			break;
		case JsonValueKind.Array:
			list = element.EnumerateArray().Select(e => new JSONObject(e)).ToList();
			break;
		case JsonValueKind.String:
			str = element.GetString();
			break;
		case JsonValueKind.Number:
			n = element.GetSingle();
			break;
		}
	}

	public JSONObject this[string key] { get { return fields.TryGetValue(key, out JSONObject value) ? value : null; } }
}
