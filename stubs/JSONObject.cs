// Stand-in for the JSONObject package's JSON tree: the members that the save code calls, parsing
// and writing through System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    private readonly JsonNode _node;

    public JSONObject() : this(new JsonObject())
    {
    }

    public JSONObject(string json) : this(JsonNode.Parse(json))
    {
    }

    private JSONObject(JsonNode node)
    {
        _node = node;
    }

    public static JSONObject arr
    {
        get { return new JSONObject(new JsonArray()); }
    }

    public string str
    {
        // Reading str, i or b from a node of another JSON kind throws in this stub. In the
        // JSONObject package these are plain fields that keep their default values instead.
        get { return _node.Deserialize<string>(); }
    }

    public long i
    {
        get { return _node.Deserialize<long>(); }
    }

    public bool b
    {
        get { return _node.Deserialize<bool>(); }
    }

    public List<JSONObject> list
    {
        get
        {
            var result = new List<JSONObject>();
            foreach (JsonNode item in _node.AsArray())
            {
                result.Add(new JSONObject(item));
            }
            return result;
        }
    }

    public bool HasField(string name)
    {
        return _node is JsonObject obj && obj.ContainsKey(name);
    }

    public JSONObject GetField(string name)
    {
        return HasField(name) ? new JSONObject(_node[name]) : null;
    }

    public void Add(string value)
    {
        _node.AsArray().Add(value);
    }

    public void AddField(string name, string value)
    {
        _node[name] = value;
    }

    public void AddField(string name, int value)
    {
        _node[name] = value;
    }

    public void AddField(string name, bool value)
    {
        _node[name] = value;
    }

    public void AddField(string name, JSONObject value)
    {
        _node[name] = value._node;
    }

    public override string ToString()
    {
        return _node.ToJsonString();
    }
}
