#region Namespace References
using System.Text.Json.Nodes;
#endregion

namespace LandeRa.Unity.UIFramework.Core.Utilities.SimpleJSON
{
    //=========================================================================//
    /// <summary>
    /// Parses JSON text into a JSONNode tree (System.Text.Json underneath).
    /// </summary>
    //=========================================================================//
    public static class JSON
    {
        //=========================================================================//
        /// <summary>
        /// Parses the text; malformed JSON throws System.Text.Json.JsonException.
        /// </summary>
        //=========================================================================//
        public static JSONNode Parse(string text)
        {
            return new JSONNode(JsonNode.Parse(text));
        }
    }
}
