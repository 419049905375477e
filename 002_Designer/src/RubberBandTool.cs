using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

#region
using System.Windows.Shapes;
using Rectangle = System.Windows.Shapes.Rectangle;
using Designer.Core.Entity;
using Designer.Core.Collection;
using System.Linq;
#endregion

#region PUBLIC SEALED CLASS RUBBERBANDTOOL
/// <summary>
/// Handles elements selection with mouse movement.
/// </summary>
internal sealed class RubberBandTool : IInputHandler, IDisposable
{
    #region PRIVATE FIELDS
    /// <summary>
    /// Shared by every instance. Alpha 128 keeps elements under the frame visible.
    /// </summary>
    private static System.Windows.Media.SolidColorBrush selectionFrameBrush = new System.Windows.Media.SolidColorBrush() {
        Color = new Color() { A = 128, R = 64, G = 224, B = 208 }
    };
    private DesignSurface root;
    private Rectangle selectionFrame;
    private Point frameStartPoint;
    private SelectionManager mouseState;
    #endregion
    #region PUBLIC CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="RubberBandTool"/> class.
    /// </summary>
    /// <param name="root">The design surface.</param>
    /// <param name="mouseState">The selection manager.</param>
    public RubberBandTool(DesignSurface root, SelectionManager mouseState)
    {
        this.root = root;
        this.mouseState = mouseState;

        selectionFrame = new Rectangle();
        selectionFrame.Fill = selectionFrameBrush;
        selectionFrame.Visibility = Visibility.Hidden;

        // The frame stays on the canvas for the tool's lifetime, hidden until a press. Dispose
        // takes it off.
        root.Canvas().Children.Add(selectionFrame);
        // The high ZIndex keeps the frame above elements with lower ZIndex values.
        Panel.SetZIndex(selectionFrame, 65356);
    }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Raises the <see cref="E:MouseDown"/> event.
    /// </summary>
    /// <param name="mousePoint">The mouse point.</param>
    public void OnMouseDown(Point mousePoint)
    {
        // Starts as a zero-size frame at the press point, and OnMouseMove grows it.
        frameStartPoint = mousePoint;
        Canvas.SetLeft(selectionFrame, mousePoint.X);
        Canvas.SetTop(selectionFrame, mousePoint.Y);
        selectionFrame.Width = 0;
        selectionFrame.Height = 0;
        selectionFrame.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Raises the <see cref="E:MouseUp"/> event.
    /// </summary>
    public void OnMouseUp()
    {
        selectionFrame.Visibility = Visibility.Collapsed;

        Boolean isShift = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
        Boolean isCtrl = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;

        // With no modifier the selection is replaced. Shift adds to it. Ctrl toggles, and with
        // Ctrl the existing selection is kept whether or not Shift is held.
        if (!isShift && !isCtrl) {
            mouseState.ClearSelection();
        }

        if (isCtrl) {
            // The rectangle is read back from the frame, in canvas coordinates.
            mouseState.ToggleElementsInRect(Canvas.GetLeft(selectionFrame),
                                                Canvas.GetTop(selectionFrame),
                                                selectionFrame.Width,
                                                selectionFrame.Height);
        } else {
            mouseState.SelectElementsInRect(Canvas.GetLeft(selectionFrame),
                                                        Canvas.GetTop(selectionFrame),
                                                        selectionFrame.Width,
                                                        selectionFrame.Height);
        }
    }

    /// <summary>
    /// Raises the <see cref="E:MouseMove"/> event.
    /// </summary>
    /// <param name="mousePoint">The mouse point.</param>
    /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
    public void OnMouseMove(Point mousePoint, MouseEventArgs e)
    {
        // Min and Abs let the drag go in any direction. Example: a press at (50,50) with the
        // pointer at (20,80) gives left 20, top 50, width 30, height 50.
        Canvas.SetLeft(selectionFrame, Math.Min(frameStartPoint.X, mousePoint.X));
        Canvas.SetTop(selectionFrame, Math.Min(frameStartPoint.Y, mousePoint.Y));
        selectionFrame.Width = Math.Abs(mousePoint.X - this.frameStartPoint.X);
        selectionFrame.Height = Math.Abs(mousePoint.Y - this.frameStartPoint.Y);
    }

    /// <summary>
    /// Raises the <see cref="E:KeyDown"/> event.
    /// </summary>
    /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
    public void OnKeyDown(KeyEventArgs e)
    {
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose() {
        root.Canvas().Children.Remove(selectionFrame);
    }

    /// <summary>
    /// Called when the tool is left.
    /// </summary>
    public void OnMouseLeave()
    {
    }
    #endregion
}
#endregion
