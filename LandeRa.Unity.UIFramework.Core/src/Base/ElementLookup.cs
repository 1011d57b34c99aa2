#region Namespace References
using UnityEngine;
#endregion

namespace LandeRa.Unity.UIFramework.Core.Base
{
    //=========================================================================//
    /// <summary>
    /// Finds a widget of one kind below an object by its GameObject name, e.g. Button["btnOk"].
    /// </summary>
    //=========================================================================//
    public class ElementLookup<T> where T : Component
    {
        private readonly Component _owner;

        public ElementLookup(Component owner)
        {
            _owner = owner;
        }
        /// <summary>
        /// The first widget named so among the owner and its descendants, inactive ones included;
        /// null when there is none.
        /// </summary>
        public T this[string name]
        {
            get
            {
                foreach (T element in _owner.GetComponentsInChildren<T>(true))
                {
                    if (element.gameObject.name == name) return element;
                }
                return null;
            }
        }
    }
}
