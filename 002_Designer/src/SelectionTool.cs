/*
 * Keyboard handler for the selection. It maps the clipboard, undo and redo shortcuts to the
 * selection manager and the design surface. With Shift and the arrow keys it resizes a single
 * selected element by one unit, and plain arrow keys nudge the selection through an ElementMover.
 * Mouse button and move events do nothing here. The checks run in a fixed order and each handled
 * shortcut returns at once, so an earlier combination wins over a later one.
 */
using System;

using System.Windows.Controls;
using System.Windows.Input;

#region
using System.Linq;
using System.Windows;//WPF 3.0
using System.Windows.Threading;
using Designer.Core.Entity;
using Designer.Core.Collection;
#endregion

internal sealed class SelectionTool : IInputHandler {
    private SelectionManager mouseState;
    private ElementMover manipulateElementShape;
    private DesignSurface root;
    public SelectionTool(DesignSurface root, SelectionManager mouseState) {
        this.mouseState = mouseState;
        // A mover exists from the start, so OnMouseLeave always has one to clear guides on;
        // MoveElements replaces it on each key.
        this.manipulateElementShape = new ElementMover(root, mouseState);
        this.root = root;
        
        root.ScrollViewer().Focus();
    }

    public void OnMouseDown(Point mousePoint) {
        
    }

    public void OnMouseUp() {
        
    }

    public void OnMouseMove(Point mousePoint, MouseEventArgs e) {
        
    }

    public void OnKeyDown(KeyEventArgs e) {
        Boolean isCtrl = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
        // && binds tighter than ||, so this tests for Ctrl+Insert or Ctrl+C.
        if (e.Key == Key.Insert && isCtrl || e.Key == Key.C && isCtrl) {
            mouseState.CopySelection(false);
            e.Handled = true;
            return;
        }

        Boolean isShift = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
        // Shift+Insert or Ctrl+V; the key is marked handled even when the paste command cannot
        // run.
        if (e.Key == Key.Insert && isShift || e.Key == Key.V && isCtrl) {
            if (root.Services().PasteCommand().CanExecute(null)) {
                root.Services().PasteCommand().Execute(null);
            }
            e.Handled = true;
            return;
        }

        // Shift+Delete cuts; it is tested before the plain Delete case below, which deletes.
        if (e.Key == Key.Delete && isShift || e.Key == Key.X && isCtrl) {
            mouseState.CutToClipboard();
            e.Handled = true;
            return;
        }

        // Z or Y without Ctrl is not handled here and falls through to the final switch, where it
        // matches nothing.
        if (e.Key == Key.Z) {
            if (isCtrl) {
                // UNDO
                this.root.UndoManager().Undo();
                e.Handled = true;
                return;
            }
        }

        if (e.Key == Key.Y) {
            if (isCtrl) {
                // REDO
                this.root.UndoManager().Redo();
                e.Handled = true;
                return;
            }
        }

        // With Shift and exactly one selected element the arrows resize instead of move, and the
        // method returns even for elements that are not resizable or for other keys; with
        // Ctrl+Shift this path wins over the 10-unit move.
        if (isShift && mouseState.GetSelectedElements().Count == 1) {
            Element element = mouseState.GetSelectedElements().ElementAt(0);
            if (ElementPredicates.IsResizable(element)) {
                Rect rectBefore = new Rect(element.X, element.Y, element.Width, element.Height);
                Rect rectAfter = rectBefore;

                StoreProvider placement = new StoreProvider(root);

                switch (e.Key) {
                    case Key.Left:
                        // Left and Up shrink, and Right and Down grow, by one unit; the element's
                        // store turns the wanted width or height into the new rectangle.
                        rectAfter = placement.GetStore(element).GetLeftBounds(element, rectBefore.Width - 1);
                        e.Handled = true;
                        break;

                    case Key.Right:
                        rectAfter = placement.GetStore(element).GetLeftBounds(element, rectBefore.Width + 1);
                        e.Handled = true;
                        break;

                    case Key.Up:
                        rectAfter = placement.GetStore(element).GetBottomBounds(element, rectBefore.Height - 1);
                        e.Handled = true;
                        break;

                    case Key.Down:
                        rectAfter = placement.GetStore(element).GetBottomBounds(element, rectBefore.Height + 1);
                        e.Handled = true;
                        break;
                }

                // The undo entry is pushed before the change, and only when the size changed.
                if (rectAfter.Width != rectBefore.Width || rectAfter.Height != rectBefore.Height) {
                    root.UndoManager().Push(new MoveResizeChange(root.UndoManager(), element));
                    root.ElementEditor().MoveElement(element, rectAfter.X, rectAfter.Y);
                    root.ElementEditor().SetElementWidth(element, rectAfter.Width);
                    root.ElementEditor().SetElementHeight(element, rectAfter.Height);
                }
            }
            return;
        }

        // Ctrl raises each arrow step from 1 to 10 units.
        double keyDistance = isCtrl ? 10 : 1;

        switch (e.Key) {
            case Key.Left:
                MoveElements(-1 * keyDistance, 0);
                e.Handled = true;
                break;
            case Key.Right:
                MoveElements(1 * keyDistance, 0);
                e.Handled = true;
                break;
            case Key.Up:
                MoveElements(0, -1 * keyDistance);
                e.Handled = true;
                break;
            case Key.Down:
                MoveElements(0, 1 * keyDistance);
                e.Handled = true;
                break;
            case Key.Delete:
                mouseState.DeleteSelection();
                e.Handled = true;
                break;
        }
    }

    private void MoveElements(double x, double y) {
        if (mouseState.GetSelectedElements().Count > 0) {
            // The mover takes the selection as it is at this key, locked elements left out.
            manipulateElementShape = new ElementMover(root, mouseState);
            // GetMovingElements runs before MoveSelection because it records the start positions
            // the step is added to; the undo command is pushed only when some unlocked element
            // will move.
            ICountedCollection<Element> toMove = manipulateElementShape.GetMovingElements();
            if (toMove.Count > 0) {
                root.UndoManager().Push(new MoveElementsCommand(root.UndoManager(), toMove));
                manipulateElementShape.MoveSelection(x, y);
            }
        }
    }

    public void OnMouseLeave() {
        // Clears the guide lines of the most recent mover.
        manipulateElementShape.EndMove();
    }
}
