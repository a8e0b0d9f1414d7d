// Stand-ins for the JSONObject script and MiniJSON, on System.Text.Json. JSONObject's ToString
// gives JSON text, so a string keeps its quotes.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    readonly JsonNode node;

    public JSONObject() : this(new JsonObject()) { }
    public JSONObject(string str) : this(JsonNode.Parse(str)) { }
    JSONObject(JsonNode node) { this.node = node; }

    public List<string> keys => ((JsonObject)node).Select(p => p.Key).ToList();
    public JSONObject this[int index] => new JSONObject(node is JsonArray array ? array[index] : ((JsonObject)node).GetAt(index).Value);

    public JSONObject GetField(string name) =>
        node is JsonObject obj && obj.TryGetPropertyValue(name, out var value) ? new JSONObject(value) : null;

    public void AddField(string name, string value) => node[name] = value;
    public void AddField(string name, JSONObject value) => node[name] = value.node?.DeepClone();
    public override string ToString() => node?.ToJsonString() ?? "null";
}

namespace MiniJSON
{
    public static class Json
    {
        // Objects become Dictionary<string, object>, arrays List<object>.
        public static object Deserialize(string json) => Convert(JsonDocument.Parse(json).RootElement);

        /// <summary>
        /// Every number becomes a double here. MiniJSON gives a long for a number without a decimal
        /// point.
        /// </summary>
        static object Convert(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value)),
            JsonValueKind.Array => e.EnumerateArray().Select(Convert).ToList(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };
    }
}
