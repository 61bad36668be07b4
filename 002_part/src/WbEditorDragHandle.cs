using UnityEngine;
using UnityEditor;

namespace WbZBrush
{
    /// <summary>
    /// A scene view handle drawn with the given cap that can be dragged freely.
    /// </summary>
    public static class WbEditorDragHandle
    {
        /// <summary>
        /// Returns the handle's position; result is LMBDrag when it was dragged, else None.
        /// Handles.color is left at the handle's colour.
        /// </summary>
        public static Vector3 DragHandle(Vector3 position, float handleSize, Handles.DrawCapFunction capFunc, Color color, out WbEditorDragHandleResult result)
        {
            Handles.color = color;
            Vector3 newPosition = Handles.FreeMoveHandle(position, Quaternion.identity, handleSize, Vector3.zero, capFunc);
            result = newPosition != position ? WbEditorDragHandleResult.LMBDrag : WbEditorDragHandleResult.None;
            return newPosition;
        }
    }
}
