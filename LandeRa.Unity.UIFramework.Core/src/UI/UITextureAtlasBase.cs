#region Namespace References
using System.Collections.Generic;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Core.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.UI
{
    //=========================================================================//
    /// <summary>
    /// Maps the atlas onto the renderers below it: each renderer whose object is named as a UV
    /// table entry shows that entry's rect of its material's texture.
    /// </summary>
    //=========================================================================//
    public class UITextureAtlasBase : TextureAtlasBase
    {
        //=========================================================================//
        /// <summary>
        /// Start
        /// </summary>
        //=========================================================================//
        public void Start()
        {
            // The director fills the table; a director without one leaves the renderers as they are.
            List<ITextureUVMapItem> table = Director.LoadUVFile(new List<ITextureUVMapItem>());
            if (table == null) return;

            Dictionary<string, ITextureUVMapItem> entries = new Dictionary<string, ITextureUVMapItem>();
            foreach (ITextureUVMapItem item in table)
            {
                entries[item.TextureName] = item;
            }

            foreach (Renderer child in GetComponentsInChildren<Renderer>(true))
            {
                ITextureUVMapItem entry;
                if (!entries.TryGetValue(child.gameObject.name, out entry)) continue;

                Rect rect = entry.TextureRect;
                child.material.mainTextureOffset = new Vector2(rect.x, rect.y);
                child.material.mainTextureScale = new Vector2(rect.width, rect.height);
            }
        }
    }
}
