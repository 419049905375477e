/*
 * Keeps the page width and height stored in DocumentState and the size of the CanvasHost in step.
 * Each change raises a width or height callback with the stored value. SetWidth and SetHeight ask
 * BoundsValidator, which checks the elements, unless told not to. Growing goes up in steps of 10
 * to at most 3000 without validation. Shrinking goes down in steps of 10 to at least 100, through
 * the validating setters, so elements that would stick out stop it.
 */
using System;
using static Designer.Core.Entity.Image;

internal sealed class PageSizeController
{
    /// <summary>
    /// Given the element collection, so it can judge a size against the elements on the page.
    /// </summary>
    private BoundsValidator boundsValidator;

    private CanvasHost canvasHost;

    private DocumentState documentState;

    private Action<double> widthChanged;

    private Action<double> heightChanged;
    public PageSizeController(ElementCollection elements, CanvasHost host, DocumentState state)
    {
        this.documentState = state;
        this.canvasHost = host;
        this.boundsValidator = new BoundsValidator();
        this.boundsValidator.SetElements(elements);
    }

    /// <summary>
    /// Adds the handler with a compare-and-swap retry loop, so a concurrent change to the list is
    /// not lost; the three methods below work the same way.
    /// </summary>
    public void AddWidthChanged(Action<double> handler)
    {
        Action<double> current = this.widthChanged;
        while (true)
        {
            Action<double> original = current;
            Action<double> combined = (Action<double>)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.widthChanged, combined, original);
            if (current == original)
            {
                break;
            }
        }
    }

    public void RemoveWidthChanged(Action<double> handler)
    {
        Action<double> current = this.widthChanged;
        while (true)
        {
            Action<double> original = current;
            Action<double> combined = (Action<double>)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.widthChanged, combined, original);
            if (current == original)
            {
                break;
            }
        }
    }

    public void AddHeightChanged(Action<double> handler)
    {
        Action<double> current = this.heightChanged;
        while (true)
        {
            Action<double> original = current;
            Action<double> combined = (Action<double>)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.heightChanged, combined, original);
            if (current == original)
            {
                break;
            }
        }
    }

    public void RemoveHeightChanged(Action<double> handler)
    {
        Action<double> current = this.heightChanged;
        while (true)
        {
            Action<double> original = current;
            Action<double> combined = (Action<double>)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.heightChanged, combined, original);
            if (current == original)
            {
                break;
            }
        }
    }

    public double GetWidth()
    {
        return this.documentState.GetCanvasWidth();
    }

    public double GetHeight()
    {
        return this.documentState.GetCanvasHeight();
    }

    /// <summary>
    /// A width the validator rejects is ignored, and no callback is raised. Undo puts a size back
    /// without the validator, since the element that grew the page may still stick out of it.
    /// </summary>
    public void SetWidth(double width, bool validate = true)
    {
        // With validate set to false the value is applied as given.
        if (!validate || this.boundsValidator.IsValidWidth(width))
        {
            this.canvasHost.SetWidth(width);
            this.documentState.SetCanvasWidth(width);
            this.OnWidthChanged();
        }
    }

    public void SetHeight(double height, bool validate = true)
    {
        if (!validate || this.boundsValidator.IsValidHeight(height))
        {
            this.canvasHost.SetHeight(height);
            this.documentState.SetCanvasHeight(height);
            this.OnHeightChanged();
        }
    }
    /// <summary>
    /// Passes the value read back from DocumentState rather than the argument.
    /// </summary>
    private void OnWidthChanged()
    {
        if (this.widthChanged != null)
        {
            this.widthChanged(this.documentState.GetCanvasWidth());
        }
    }
    private void OnHeightChanged()
    {
        if (this.heightChanged != null)
        {
            this.heightChanged(this.documentState.GetCanvasHeight());
        }
    }
    /// <summary>
    /// Adds 10 up to 3000 without validation, since a larger page cannot cut off an element. For
    /// example 2995 becomes 3000, while at 3000 nothing changes and no callback runs.
    /// </summary>
    internal void IncreaseWidth()
    {
        double width = Math.Min(10.0 + this.documentState.GetCanvasWidth(), 3000.0);
        if (this.documentState.GetCanvasWidth() != width)
        {
            this.documentState.SetCanvasWidth(width);
            this.canvasHost.SetWidth(width);
            this.OnWidthChanged();
        }
    }
    internal void IncreaseHeight()
    {
        double height = Math.Min(10.0 + this.documentState.GetCanvasHeight(), 3000.0);
        if (this.documentState.GetCanvasHeight() != height)
        {
            this.documentState.SetCanvasHeight(height);
            this.canvasHost.SetHeight(height);
            this.OnHeightChanged();
        }
    }
    /// <summary>
    /// Subtracts 10 down to 100; for example 105 becomes 100. At 100, SetWidth is still called with
    /// 100 and raises the callback if the validator accepts it.
    /// </summary>
    internal void DecreaseWidth()
    {
        double width = Math.Max(this.documentState.GetCanvasWidth() - 10.0, 100.0);
        this.SetWidth(width);
    }
    internal void DecreaseHeight()
    {
        double height = Math.Max(this.documentState.GetCanvasHeight() - 10.0, 100.0);
        this.SetHeight(height);
    }
}
