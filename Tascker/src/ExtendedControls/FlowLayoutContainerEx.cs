/*
 * Lets the user reorder a FlowLayoutPanel's children by dragging them. Pressing a mouse button on
 * any child starts a drag that carries that child in a DragWrapper. Drag events raised on children
 * are passed up to the panel, which shows a move effect for such data. On drop, the panel moves
 * the dragged child to the position of the child under the pointer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Tascker.Wrappers;

namespace Tascker.ExtendedControls
{
    class FlowLayoutContainerEx : FlowLayoutPanel
    {
        /// <summary>
        /// Any mouse button starts the drag.
        /// </summary>
        private static void control_MouseDown(object sender, MouseEventArgs e)
        {
            Control control = (Control)sender;
            control.DoDragDrop(new DragWrapper(control), DragDropEffects.Move);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.MouseDown += control_MouseDown;
            // A control that allows dropping takes the drag itself, so a reorder drag over it is
            // handed on to the panel.
            e.Control.DragEnter += control_DragEnter;
            e.Control.DragDrop += control_DragDrop;
        }

        private void control_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DragWrapper)))
                OnDragEnter(e);
        }

        private void control_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DragWrapper)))
                OnDragDrop(e);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            if (e.Data.GetDataPresent(typeof(DragWrapper)))
                e.Effect = DragDropEffects.Move;
            else
                e.Effect = DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            DragWrapper wrapper = (DragWrapper)e.Data.GetData(typeof(DragWrapper));
            Control item = wrapper.Control;

            // Drag coordinates are in screen space, so they are converted to the panel's client
            // space before looking up the child.
            Point point = PointToClient(new Point(e.X, e.Y));
            Control dropTarget = GetChildAtPoint(point);
            // A drop on empty panel space gives no child; the item then goes to the end.
            Int32 newIndex = dropTarget == null ? Controls.Count : Controls.IndexOf(dropTarget);

            // When the item comes before its target, moving it shifts the target down one place,
            // so the index is lowered. Dragging B of A, B, C, D onto D gives index 2 and the order
            // A, C, B, D. This puts the item just before its target, as a backward move does. A
            // drop on empty space becomes Count minus 1, the last slot.
            if (Controls.IndexOf(item) < newIndex)
                newIndex--;

            Controls.SetChildIndex(item, newIndex);
        }
    }
}
