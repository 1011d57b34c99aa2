/*
 * Application texture atlas that adds nothing to the framework's atlas base.
 */
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Interfaces;
using LandeRa.Unity.UIFramework.UI;

namespace LandeRa.Unity.Application.UI
{
	public class UITextureAtlas : UITextureAtlasBase
	{
	}
}
