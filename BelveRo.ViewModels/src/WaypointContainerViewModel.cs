/*
 * Holds one mesh's vertex and triangle lists, both empty at construction, plus flags for
 * completion and for whether to continue. MeshMaterial loads a material from Resources on every
 * read. It picks the mask material when UseMaskMaterial is set, and the selected-outline material
 * otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelveRo.ViewModels
{
    public class WaypointContainerViewModel : ViewModelBase
    {
        private const string MATERIAL_SELECTED = "Outline-Selected-BG";
        private const string MATERIAL_MASK = "GUI_Mask";

        public WaypointContainerViewModel()
        {
            this.Verticies = new List<Vector3>();
            this.Triangles = new List<Vector2>();
        }

        public List<Vector3> Verticies { get; set; }
        public List<Vector2> Triangles { get; set; }
        public bool HasCompletedMesh { get; set; }
        public bool CanContinue { get; set; }

        public bool UseMaskMaterial { get; set; }

        public Material MeshMaterial
        {
            get
            {
                return Resources.Load(UseMaskMaterial ? MATERIAL_MASK : MATERIAL_SELECTED, typeof(Material)) as Material;
            }
        }       
    }
}
