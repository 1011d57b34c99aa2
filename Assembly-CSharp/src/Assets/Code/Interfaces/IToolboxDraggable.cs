/*
 * Declares a read-only expanded flag and a call taking a 3D position.
 */
using UnityEngine;

namespace Assets.Code.Interfaces
{
    public interface IToolboxDraggable
    {
        bool IsExpanded { get; }

        void UpdateDraggablePosition(Vector3 position);
    }
}
