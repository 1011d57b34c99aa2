/*
 * Holds state for the product fill screen: a list of WaypointContainerViewModel mesh containers,
 * empty at construction, a texture buffer, and whether earlier meshes should be removed. The hint
 * setting and product lists come straight from the data access classes. Each GetProductTypes or
 * GetProductForType call creates a new ProductsDA and returns its dictionary unchanged.
 */
using System.Collections.Generic;
using BelveRo.DataAccess;
using UnityEngine;

namespace BelveRo.ViewModels
{
    public class ProductFillViewModel : ViewModelBase
    {
        private const string NAVIGATION_MESSAGE = "         Add Product Fill";
        private const string VIEW_TITLE = "Product Fill";

        public List<WaypointContainerViewModel> MeshContainers;

        public Texture2D TextureBuffer;

        private SettingsDA _settingsDA;

        public ProductFillViewModel()
        {
            ViewTitle = VIEW_TITLE;
            this._settingsDA = new SettingsDA();
            MeshContainers = new List<WaypointContainerViewModel>();
            ShowNavigationInfo = true;
            NavigationMessage = NAVIGATION_MESSAGE;
            ShowNavigationIcon = true;
        }

        public bool ShouldShowHints
        {
            get
            {
                return this._settingsDA.GetShowHints();
            }
        }

        public bool RemovePreviouslyCreatedMeshes { get; set; }

        public Dictionary<int, string> GetProductTypes()
        {
            ProductsDA productDA = new ProductsDA();
            return productDA.GetProductTypes();
        }

        /// <summary>
        /// The id is passed unchanged to GetTexturesForType, so this returns that type's texture
        /// dictionary.
        /// </summary>
        public Dictionary<string, string> GetProductForType(int id)
        {
            ProductsDA productDA = new ProductsDA();
            return productDA.GetTexturesForType(id);
        }
    }
}
