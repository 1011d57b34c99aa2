#region Namespace References
using System.Text.Json.Nodes;
#endregion

namespace LandeRa.Unity.UIFramework.Core.Utilities.SimpleJSON
{
    //=========================================================================//
    /// <summary>
    /// One node of parsed JSON: an array, an object or a value.
    /// </summary>
    //=========================================================================//
    public class JSONNode
    {
        #region Private Fields
        private readonly JsonNode _node;
        #endregion

        #region Properties
        /// <summary>
        /// Element of an array by position.
        /// </summary>
        public JSONNode this[int index]
        {
            get { return new JSONNode(_node.AsArray()[index]); }
        }

        /// <summary>
        /// Member of an object by key; a missing key gives a node whose Value is null.
        /// </summary>
        public JSONNode this[string key]
        {
            get { return new JSONNode(_node.AsObject()[key]); }
        }

        /// <summary>
        /// Number of elements of an array or members of an object; 0 for a value.
        /// </summary>
        public int Count
        {
            get
            {
                if (_node is JsonArray) return ((JsonArray)_node).Count;
                if (_node is JsonObject) return ((JsonObject)_node).Count;
                return 0;
            }
        }

        /// <summary>
        /// A string value as its text, any other node as its JSON text, null for a missing one.
        /// </summary>
        public string Value
        {
            get
            {
                string text;
                if (_node is JsonValue && ((JsonValue)_node).TryGetValue(out text)) return text;
                return _node == null ? null : _node.ToJsonString();
            }
        }
        #endregion

        //=========================================================================//
        /// <summary>
        /// Wraps a parsed node.
        /// </summary>
        //=========================================================================//
        public JSONNode(JsonNode node)
        {
            _node = node;
        }
        //=========================================================================//
        /// <summary>
        /// The node's Value.
        /// </summary>
        //=========================================================================//
        public static implicit operator string(JSONNode node)
        {
            return node == null ? null : node.Value;
        }
    }
}
