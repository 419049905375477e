/*
 * Base for tools on a design surface. Activate and Deactivate run the subclass hooks only when the
 * state changes, so repeated calls do nothing; the flag is set after the hook, so a hook that
 * throws leaves the state unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

#region
using Designer.Core.Entity;
using Designer.Core.Collection;
#endregion

abstract internal class ToolBase
{
    protected DesignSurface Context;
    private bool isActive = false;

    protected ToolBase(DesignSurface context)
    {
        this.Context = context;
    }

    public void Activate()
    {
        if (!isActive)
        {
            OnActivate();
            isActive = true;
        }
    }

    public void Deactivate()
    {
        if (isActive)
        {
            OnDeactivate();
            isActive = false;
        }
    }

    protected abstract void OnActivate();
    protected abstract void OnDeactivate();
}
