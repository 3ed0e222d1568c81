// Stand-in for gong-wpf-dragdrop's handler side: the interfaces a view model implements as drag source and drop
// target, the drag and drop information they are handed, the default drag start and the highlight drop adorner.
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace GongSolutions.Wpf.DragDrop
{
    /// <summary>The handler of an element with DragDrop.IsDragSource, set as DragDrop.DragHandler.</summary>
    public interface IDragSource
    {
        bool CanStartDrag(IDragInfo dragInfo);

        /// <summary>Sets dragInfo.Data and dragInfo.Effects; no data or no effects starts no drag.</summary>
        void StartDrag(IDragInfo dragInfo);

        /// <summary>Called after the drop target's handler took a drop of this source's data.</summary>
        void Dropped(IDropInfo dropInfo);

        /// <summary>Called when the drag has ended, with the effect the drop target reported (None if nothing took it).</summary>
        void DragDropOperationFinished(DragDropEffects operationResult, IDragInfo dragInfo);

        /// <summary>An exception a handler threw during this source's drag; true marks it handled, false rethrows it.</summary>
        bool TryCatchOccurredException(Exception exception);
    }

    /// <summary>The handler of an element with DragDrop.IsDropTarget, set as DragDrop.DropHandler.</summary>
    public interface IDropTarget
    {
        /// <summary>Sets dropInfo.Effects (left at None, the drop is refused) and may set a DropTargetAdorner.</summary>
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }

    public interface IDragInfo
    {
        /// <summary>The item whose row was pressed.</summary>
        object? SourceItem { get; }

        object? Data { get; set; }

        DragDropEffects Effects { get; set; }
    }

    public interface IDropInfo
    {
        /// <summary>The dragged data, as the drag source's StartDrag set it.</summary>
        object? Data { get; }

        /// <summary>The item whose row is under the mouse; null off the rows.</summary>
        object? TargetItem { get; }

        DragDropEffects Effects { get; set; }

        /// <summary>An adorner type (DropTargetAdorners) drawn over the target row; null for none.</summary>
        Type? DropTargetAdorner { get; set; }
    }

    internal class DragInfo(object? sourceItem) : IDragInfo
    {
        public object? SourceItem { get; } = sourceItem;
        public object? Data { get; set; }
        public DragDropEffects Effects { get; set; }
    }

    internal class DropInfo(object? data, object? targetItem, DragDropEffects effects) : IDropInfo
    {
        public object? Data { get; } = data;
        public object? TargetItem { get; } = targetItem;
        public DragDropEffects Effects { get; set; } = effects;
        public Type? DropTargetAdorner { get; set; }
    }

    /// <summary>The plain drag start: the pressed item itself is dragged, to be copied or moved.</summary>
    public class DefaultDragHandler
    {
        public void StartDrag(IDragInfo dragInfo)
        {
            dragInfo.Data = dragInfo.SourceItem;
            dragInfo.Effects = dragInfo.Data == null ? DragDropEffects.None : DragDropEffects.Copy | DragDropEffects.Move;
        }
    }

    public static class DropTargetAdorners
    {
        /// <summary>A frame around the target row.</summary>
        public static Type Highlight => typeof(HighlightAdorner);
    }

    internal class HighlightAdorner : Adorner
    {
        public HighlightAdorner(UIElement adornedElement) : base(adornedElement)
        {
            // The frame must not take the hit test that finds the row under the mouse.
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
            => drawingContext.DrawRectangle(null, new Pen(SystemColors.HighlightBrush, 2), new Rect(AdornedElement.RenderSize));
    }
}
