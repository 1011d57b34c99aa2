using System;
using System.Collections.Generic;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.UI.Interfaces;
using UnityEngine;

namespace LandeRa.Unity.Application.UI
{
	/// <summary>
	/// UIAnimatedPane - an animated pane, animates through a collection of textures
	/// </summary>
	public class UIAnimatedPane : BaseObj
	{
        #region fields
        /// <summary>
        /// The animated textures that are to be cycled through
        /// </summary>
        public List<Texture2D> AnimatedTextures;
        /// <summary>
        /// What interval the animation occurs at, in milliseconds, defaults to 1 second
        /// </summary>
        public float AnimationInterval = 1000f;
        private IView _parentView;
        private DateTime _lastUpdatedTime;
        private int _textureIndex;
        #endregion
        #region start/update

		public void Start()
		{
            // The parent view is found once here and compared against every frame.
            _parentView = FindInterfaceObject<IView>(transform);
            // MinValue makes the first active Update swap the texture at once.
            this._lastUpdatedTime = DateTime.MinValue;
            this._textureIndex = 0;
		}

        public void Update()
        {
            //check the current view is our parent.
            if (DirectorBase.Navigation.CurrentView.ViewTransformName != this._parentView.ViewTransformName){
                // Animation pauses while another view is current; on return it swaps immediately.
                return;
            }
            // At most one swap per frame, even if the interval is shorter.
            if (this._lastUpdatedTime.AddMilliseconds(this.AnimationInterval) < DateTime.Now)
            {
                // Index starts at 0 but is incremented first, so the first shown texture is index
                // 1.
                this._textureIndex++;
                if (this._textureIndex > this.AnimatedTextures.Count - 1)
                    this._textureIndex = 0;
                this._lastUpdatedTime = DateTime.Now;

                this.renderer.material.mainTexture = this.AnimatedTextures[this._textureIndex];
            }
        }
        #endregion
	}
}
