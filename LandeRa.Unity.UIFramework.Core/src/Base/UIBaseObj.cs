#region Namespace References
using System.IO;
using UnityEngine;
using LandeRa.Unity.UIFramework.Enum;
using LandeRa.Unity.UIFramework.UI;
using LandeRa.Unity.UIFramework.UI.Interfaces;
#endregion

namespace LandeRa.Unity.UIFramework.Core.Base
{
    //=========================================================================//
    /// <summary>
    /// Base of the UI behaviours: the overridable lifecycle, the child widgets by name, the
    /// background and the layout options that the director applies when a view registers.
    /// </summary>
    //=========================================================================//
    public class UIBaseObj : BaseObj, IElement
    {
        #region Constants
        public const string TRANSFORM_BACKGROUND = "Background";
        #endregion

        #region Fields
        /// <summary>
        /// How RegisterView stretches this element within its view.
        /// </summary>
        public LayoutOptions LayoutOptions;
        /// <summary>
        /// Set when RegisterView must undo the view's crossed x/z scale and rotation on this element.
        /// </summary>
        public bool FixRotationAndScale;
        #endregion

        #region Properties
        LayoutOptions IElement.LayoutOptions { get { return LayoutOptions; } }
        bool IElement.FixRotationAndScale { get { return FixRotationAndScale; } }

        /// <summary>
        /// The child named Background, or null.
        /// </summary>
        public Transform BackgroundTransform
        {
            get { return transform.Find(TRANSFORM_BACKGROUND); }
        }

        // The widgets below this object by GameObject name, e.g. Button["btnOk"].
        public ElementLookup<UIButtonBase> Button
        {
            get { return new ElementLookup<UIButtonBase>(this); }
        }
        public ElementLookup<UIToggleButtonBase> ToggleButton
        {
            get { return new ElementLookup<UIToggleButtonBase>(this); }
        }
        public ElementLookup<UILabelBase> Label
        {
            get { return new ElementLookup<UILabelBase>(this); }
        }
        public ElementLookup<UIPaneBase> Pane
        {
            get { return new ElementLookup<UIPaneBase>(this); }
        }
        public ElementLookup<UIGroupBase> Group
        {
            get { return new ElementLookup<UIGroupBase>(this); }
        }
        public ElementLookup<UISliderBase> Slider
        {
            get { return new ElementLookup<UISliderBase>(this); }
        }
        public ElementLookup<UIScrollerBase> Scroller
        {
            get { return new ElementLookup<UIScrollerBase>(this); }
        }

        /// <summary>
        /// Shown when this object's own renderer is enabled.
        /// </summary>
        protected bool IsRendered
        {
            get { return renderer != null && renderer.enabled; }
        }
        #endregion

        #region Lifecycle
        // Hooks for subclasses; the engine calls the most derived one.
        public virtual void Awake()
        {
        }
        public virtual void Start()
        {
        }
        public virtual void Update()
        {
        }
        public virtual void OnApplicationFocus(bool focusStatus)
        {
        }
        #endregion

        //=========================================================================//
        /// <summary>
        /// Loads a texture file from the image gallery; logs and returns null when it is missing.
        /// </summary>
        //=========================================================================//
        public static Texture2D LoadImage(string file)
        {
            string path = Path.Combine(DirectorBase.ImageDirectory, file);
            if (!File.Exists(path))
            {
                LogError("Image not found: " + path);
                return null;
            }
            Texture2D texture = new Texture2D(2, 2);
            texture.name = file;
            texture.LoadImage(File.ReadAllBytes(path));
            return texture;
        }
        //=========================================================================//
        /// <summary>
        /// Shows or hides this object: the renderers and colliders on it and all its children.
        /// </summary>
        //=========================================================================//
        protected void SetRendered(bool visible)
        {
            foreach (Renderer item in GetComponentsInChildren<Renderer>(true))
            {
                item.enabled = visible;
            }
            foreach (Collider item in GetComponentsInChildren<Collider>(true))
            {
                item.enabled = visible;
            }
        }
    }
}
