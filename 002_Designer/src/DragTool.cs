using System;
using System.Windows;
using System.Windows.Input;
using Designer.Core.Entity;

/// <summary>
/// Drags the selection with the mouse through an ElementMover. The move is one undo step, pushed
/// on release when the elements ended up somewhere else. A guide line that has just been met
/// holds the elements on it for a short while, so they snap to it.
/// </summary>
internal sealed class DragTool : IInputHandler
{
    /// <summary>
    /// How long a met guide line holds (300 ms) and how far the mouse may pull away meanwhile.
    /// </summary>
    private const long SnapHoldTicks = 300 * TimeSpan.TicksPerMillisecond;
    private const double SnapDistance = 5.0;

    private DesignSurface root;
    private ElementMover mover;
    private MoveElementsCommand command;
    private Point start;
    private bool moved;

    public DragTool(DesignSurface root, SelectionManager selection)
    {
        this.root = root;
        this.mover = new ElementMover(root, selection);
    }

    public void OnMouseDown(Point position)
    {
        start = position;
        // The undo record is taken before anything moves.
        command = new MoveElementsCommand(root.UndoManager(), mover.GetMovingElements());
    }

    public void OnMouseMove(Point position, MouseEventArgs e)
    {
        if (command == null || e.LeftButton != MouseButtonState.Pressed)
        {
            return;
        }
        double x = position.X - start.X;
        double y = position.Y - start.Y;
        long now = DateTime.Now.Ticks;
        if (mover.GetVerticalSnapTicks() != 0)
        {
            if (now - mover.GetVerticalSnapTicks() < SnapHoldTicks && Math.Abs(x - mover.GetVerticalSnapOffset()) <= SnapDistance)
            {
                x = mover.GetVerticalSnapOffset();
            }
            else
            {
                mover.SetVerticalSnapTicks(0);
            }
        }
        if (mover.GetHorizontalSnapTicks() != 0)
        {
            if (now - mover.GetHorizontalSnapTicks() < SnapHoldTicks && Math.Abs(y - mover.GetHorizontalSnapOffset()) <= SnapDistance)
            {
                y = mover.GetHorizontalSnapOffset();
            }
            else
            {
                mover.SetHorizontalSnapTicks(0);
            }
        }
        moved = mover.MoveSelection(x, y);
    }

    public void OnMouseUp()
    {
        if (moved)
        {
            root.UndoManager().Push(command);
        }
        mover.EndMove();
    }

    public void OnKeyDown(KeyEventArgs e)
    {
    }

    public void OnMouseLeave()
    {
        mover.EndMove();
    }
}
