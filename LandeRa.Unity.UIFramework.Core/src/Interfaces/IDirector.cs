#region Namespace References
using System.Collections.Generic;
#endregion

namespace LandeRa.Unity.UIFramework.Core.Interfaces
{
    //=========================================================================//
    /// <summary>
    /// The director as the texture atlases see it: the source of the UV table.
    /// </summary>
    //=========================================================================//
    public interface IDirector
    {
        /// <summary>
        /// Fills the list with the atlas entries and returns it.
        /// </summary>
        List<ITextureUVMapItem> LoadUVFile(List<ITextureUVMapItem> list);
    }
}
