/*
 * A settable entry of the UV table, the concrete item that code filling the list handed to
 * LoadUVFile can create.
 */
#region Namespace References
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// An entry of the UV table.
    /// </summary>
    //=========================================================================//
    public class TextureUVMapItem : ITextureUVMapItem
    {
        public string TextureName { get; set; }
        public bool IsThemeItem { get; set; }
        public Rect TextureRect { get; set; }
    }
}
