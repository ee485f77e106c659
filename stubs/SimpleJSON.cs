// Stand-in for SimpleJSON, a JSON reader for Unity: JSON.Parse and the node members that the scripts
// call, handing on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;

        internal JSONNode(JsonElement element) { this.element = element; }

        public int Count
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;
            }
        }

        public JSONNode this[int index] { get { return new JSONNode(element[index]); } }
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) { return new JSONNode(JsonDocument.Parse(json).RootElement); }
    }
}
