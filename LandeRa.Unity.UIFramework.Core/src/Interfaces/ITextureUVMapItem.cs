#region Namespace References
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.Core.Interfaces
{
    //=========================================================================//
    /// <summary>
    /// One entry of the UV table: where a named graphic sits in the atlas.
    /// </summary>
    //=========================================================================//
    public interface ITextureUVMapItem
    {
        string TextureName { get; }
        bool IsThemeItem { get; }
        /// <summary>
        /// Normalized (0..1) rect in the atlas.
        /// </summary>
        Rect TextureRect { get; }
    }
}
