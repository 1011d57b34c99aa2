using LandeRa.Unity.UIFramework.Core.Interfaces;

namespace LandeRa.Unity.UIFramework.Core.Base
{
    //=========================================================================//
    /// <summary>
    /// Base for texture atlases, holds the director registered at startup.
    /// </summary>
    //=========================================================================//
    public class TextureAtlasBase : BaseObj
    {
        /// <summary>
        /// Set by the director in its Awake, so it is null until a director wakes. The last
        /// director to wake replaces any earlier one.
        /// </summary>
        public static IDirector Director;
    }
}
