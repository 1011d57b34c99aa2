/*
 * Supplies the framework director with texture UV map entries by passing the given item list
 * straight to the UV loader and returning its result.
 */
using System.Collections.Generic;
using LandeRa.Unity.UIFramework.Core.Base;
using LandeRa.Unity.UIFramework.Core.Interfaces;

namespace LandeRa.Unity.Application.UI
{
	public class Director : DirectorBase
	{
		public Director ()
		{
		}
		#region Inherited Methods
		
		public override List<ITextureUVMapItem> LoadUVFile (List<ITextureUVMapItem> list)
		{
            return UIFrameWorkUVLoader.LoadUVMap (list);
		}
		#endregion
	}
}
