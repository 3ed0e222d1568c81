// Stand-in for gong-wpf-dragdrop's attached properties (XAML namespace urn:gong-wpf-dragdrop), over WPF's own drag and
// drop. On an ItemsControl, IsDragSource drags the item of the pressed row once the mouse has moved past the system
// drag distance, as DragHandler allows and sets up; IsDropTarget lets DropHandler judge and take a drop onto the item
// of the row under the mouse.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:gong-wpf-dragdrop", "GongSolutions.Wpf.DragDrop")]

namespace GongSolutions.Wpf.DragDrop
{
    public static class DragDrop
    {
        /// <summary>The data format the dragged data travels under; other data is refused.</summary>
        private const string DataFormat = "GongSolutions.Wpf.DragDrop";

        public static readonly DependencyProperty IsDragSourceProperty = DependencyProperty.RegisterAttached(
            "IsDragSource", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty = DependencyProperty.RegisterAttached(
            "IsDropTarget", typeof(bool), typeof(DragDrop), new PropertyMetadata(false, OnIsDropTargetChanged));

        public static readonly DependencyProperty DragHandlerProperty =
            DependencyProperty.RegisterAttached("DragHandler", typeof(IDragSource), typeof(DragDrop));

        public static readonly DependencyProperty DropHandlerProperty =
            DependencyProperty.RegisterAttached("DropHandler", typeof(IDropTarget), typeof(DragDrop));

        public static bool GetIsDragSource(UIElement element) => (bool)element.GetValue(IsDragSourceProperty);
        public static void SetIsDragSource(UIElement element, bool value) => element.SetValue(IsDragSourceProperty, value);
        public static bool GetIsDropTarget(UIElement element) => (bool)element.GetValue(IsDropTargetProperty);
        public static void SetIsDropTarget(UIElement element, bool value) => element.SetValue(IsDropTargetProperty, value);
        public static IDragSource? GetDragHandler(UIElement element) => (IDragSource?)element.GetValue(DragHandlerProperty);
        public static void SetDragHandler(UIElement element, IDragSource? value) => element.SetValue(DragHandlerProperty, value);
        public static IDropTarget? GetDropHandler(UIElement element) => (IDropTarget?)element.GetValue(DropHandlerProperty);
        public static void SetDropHandler(UIElement element, IDropTarget? value) => element.SetValue(DropHandlerProperty, value);

        // The press that may become a drag: where, on which source, on which item.
        private static UIElement? pressedSource;
        private static Point pressedAt;
        private static object? pressedItem;

        /// <summary>The handler of the drag under way (DoDragDrop returns only when the drag ends).</summary>
        private static IDragSource? dragging;

        private static Adorner? adorner;

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not UIElement element) return;
            element.PreviewMouseLeftButtonDown -= SourceMouseDown;
            element.PreviewMouseMove -= SourceMouseMove;
            if (!(bool)e.NewValue) return;
            element.PreviewMouseLeftButtonDown += SourceMouseDown;
            element.PreviewMouseMove += SourceMouseMove;
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not UIElement element) return;
            element.AllowDrop = (bool)e.NewValue;
            element.DragOver -= TargetDragOver;
            element.DragLeave -= TargetDragLeave;
            element.Drop -= TargetDrop;
            if (!(bool)e.NewValue) return;
            element.DragOver += TargetDragOver;
            element.DragLeave += TargetDragLeave;
            element.Drop += TargetDrop;
        }

        /// <summary>The item container (row) of the ItemsControl that holds the element under the mouse, or null.</summary>
        private static FrameworkElement? RowAt(object itemsControl, object originalSource)
            => itemsControl is ItemsControl owner && originalSource is DependencyObject element
                ? ItemsControl.ContainerFromElement(owner, element) as FrameworkElement
                : null;

        private static void SourceMouseDown(object sender, MouseButtonEventArgs e)
        {
            var row = RowAt(sender, e.OriginalSource);
            pressedSource = row == null ? null : (UIElement)sender;
            pressedItem = row?.DataContext;
            pressedAt = e.GetPosition(pressedSource);
        }

        private static void SourceMouseMove(object sender, MouseEventArgs e)
        {
            if (sender != pressedSource) return;
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                pressedSource = null;
                return;
            }
            Vector moved = e.GetPosition(pressedSource) - pressedAt;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance) return;

            var source = pressedSource;
            pressedSource = null;
            var handler = dragging = GetDragHandler(source);
            // With no DragHandler set, this stub drags nothing, whereas gong-wpf-dragdrop falls
            // back to its default drag handler when none is given.
            if (handler == null) return;
            var dragInfo = new DragInfo(pressedItem);
            try
            {
                Guard(() =>
                {
                    if (!handler.CanStartDrag(dragInfo)) return;
                    handler.StartDrag(dragInfo);
                    if (dragInfo.Data == null || dragInfo.Effects == DragDropEffects.None) return;
                    var result = System.Windows.DragDrop.DoDragDrop(source, new DataObject(DataFormat, dragInfo.Data), dragInfo.Effects);
                    handler.DragDropOperationFinished(result, dragInfo);
                });
            }
            finally
            {
                dragging = null;
            }
        }

        private static void TargetDragOver(object sender, DragEventArgs e)
        {
            var row = RowAt(sender, e.OriginalSource);
            var dropInfo = DropInfoOf(e, row, DragDropEffects.None);
            // With no DropHandler set, this stub shows no drop effect while dragging over and
            // refuses the drop, whereas gong-wpf-dragdrop falls back to its default drop handler,
            // which moves or copies the dragged items between the bound collections.
            var handler = GetDropHandler((UIElement)sender);
            if (dropInfo != null && handler != null) Guard(() => handler.DragOver(dropInfo));
            e.Effects = dropInfo == null || handler == null ? DragDropEffects.None : dropInfo.Effects & e.AllowedEffects;
            ShowAdorner(e.Effects == DragDropEffects.None ? null : dropInfo!.DropTargetAdorner, row);
            e.Handled = true;
        }

        private static void TargetDragLeave(object sender, DragEventArgs e) => ShowAdorner(null, null);

        private static void TargetDrop(object sender, DragEventArgs e)
        {
            ShowAdorner(null, null);
            var dropInfo = DropInfoOf(e, RowAt(sender, e.OriginalSource), e.Effects);
            var handler = GetDropHandler((UIElement)sender);
            e.Handled = true;
            if (dropInfo == null || handler == null)
            {
                e.Effects = DragDropEffects.None;
                return;
            }
            Guard(() =>
            {
                handler.Drop(dropInfo);
                dragging?.Dropped(dropInfo);
            });
            e.Effects = dropInfo.Effects;
        }

        private static DropInfo? DropInfoOf(DragEventArgs e, FrameworkElement? row, DragDropEffects effects)
            => e.Data.GetDataPresent(DataFormat) ? new DropInfo(e.Data.GetData(DataFormat), row?.DataContext, effects) : null;

        /// <summary>Runs a handler; what it throws goes to the dragging source's TryCatchOccurredException.</summary>
        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (dragging?.TryCatchOccurredException(ex) != true) throw;
            }
        }

        /// <summary>Puts an adorner of the given type over the row, in place of the one shown; null types or rows remove it.</summary>
        private static void ShowAdorner(Type? type, UIElement? row)
        {
            if (adorner != null && adorner.AdornedElement == row && adorner.GetType() == type) return;
            if (adorner != null) AdornerLayer.GetAdornerLayer(adorner.AdornedElement)?.Remove(adorner);
            adorner = null;
            var layer = row == null || type == null ? null : AdornerLayer.GetAdornerLayer(row);
            if (layer == null) return;
            adorner = (Adorner)Activator.CreateInstance(type!, row)!;
            layer.Add(adorner);
        }
    }
}
