/*
 * Joins the Win32 clipboard viewer chain once the window has a native handle, and leaves it again
 * when a close is not cancelled. A hook on that handle receives the chain messages. A clipboard
 * change calls the handlers that were added through AddClipboardChanged and then passes the
 * message to the next viewer. A chain change either relinks past the viewer that leaves or passes
 * the notice along. Handlers are added and removed with a compare-and-swap loop, so a concurrent
 * add or remove cannot drop another one.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.ComponentModel;
using System.Runtime.InteropServices;

public class ClipboardViewerWindow : Window
{
    /// <summary>
    /// Called from WndProc on each clipboard change, and changed only through AddClipboardChanged
    /// and RemoveClipboardChanged.
    /// </summary>
    private EventHandler clipboardChanged;

    [DllImport("user32.dll")]
    private static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);
    
    [DllImport("user32.dll")]
    private static extern int ChangeClipboardChain(IntPtr hWndRemove, // handle to window to remove
                                                          IntPtr hWndNewNext // handle to next window
                                                        );

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern int SendMessage(IntPtr hWnd, // handle to destination window
                                                      int Msg, // message
                                                      IntPtr wParam, // first message parameter
                                                      IntPtr lParam // second message parameter
                                        );

    /// <summary>
    /// The viewer that follows this window in the chain. It is zero when this window is last, and
    /// WM_CHANGECBCHAIN replaces it when that viewer leaves.
    /// </summary>
    private IntPtr nextClipboardViewer = IntPtr.Zero;

    /// <summary>
    /// Set in OnSourceInitialized, and stays zero if the window has no HwndSource.
    /// </summary>
    private IntPtr windowHandle = IntPtr.Zero;
    public ClipboardViewerWindow()
    {
    }

    /// <summary>
    /// Builds the combined delegate from the value last read. CompareExchange stores it only if the
    /// field still holds that value; otherwise the loop retries with the newer value, so a handler
    /// added by another thread is kept.
    /// </summary>
    public void AddClipboardChanged(EventHandler handler)
    {
        EventHandler current = this.clipboardChanged;
        while (true)
        {
            EventHandler original = current;
            EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
            // CompareExchange returns what the field held before the call, so equality with
            // original means the swap took place.
            current = System.Threading.Interlocked.CompareExchange(ref this.clipboardChanged, combined, original);
            if (current == original)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Uses the same retry loop as AddClipboardChanged. Delegate.Remove returns the list unchanged
    /// when the handler is absent, and then the loop ends on its first pass.
    /// </summary>
    public void RemoveClipboardChanged(EventHandler handler)
    {
        EventHandler current = this.clipboardChanged;
        while (true)
        {
            EventHandler original = current;
            EventHandler combined = (EventHandler)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.clipboardChanged, combined, original);
            if (current == original)
            {
                break;
            }
        }
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);
        // The HwndSource exists only once the native window has been created, which is why
        // registration waits for this override rather than the constructor.
        HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
        if (source != null)
        {
            windowHandle = source.Handle;
            // SetClipboardViewer puts this window at the head of the chain and returns the
            // previous head, which is kept as the next viewer.
            nextClipboardViewer = SetClipboardViewer(windowHandle);
            source.AddHook(new HwndSourceHook(WndProc));
        }
    }

    /// <summary>
    /// Leaves the chain when the close is not cancelled, so the viewers before and after this
    /// window stay linked.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);
        if (!e.Cancel)
        {
            ChangeClipboardChain(windowHandle, nextClipboardViewer);
        }
    }

    /// <summary>
    /// Returns zero and never sets handled, so WPF goes on processing every message, including the
    /// two handled here.
    /// </summary>
    private IntPtr WndProc(
        IntPtr hwnd,
        int msg,
        IntPtr wParam,
        IntPtr lParam,
        ref bool handled)
    {
        const int WM_DRAWCLIPBOARD = 0x0308;
        const int WM_CHANGECBCHAIN = 0x030D;

        switch (msg)
        {
            case WM_DRAWCLIPBOARD:

                // The listeners run before the message moves on down the chain.
                if (this.clipboardChanged != null)
                {
                    clipboardChanged(this, EventArgs.Empty);
                }

                if (nextClipboardViewer != IntPtr.Zero)
                {
                    //传递消息
                    SendMessage(nextClipboardViewer, msg, wParam, lParam);
                }

                break;

            // wParam is the viewer that leaves the chain and lParam is its successor. If it is the
            // next viewer, this window links straight to the successor; otherwise the notice
            // travels on until it reaches the viewer that points at the leaving one.
            case WM_CHANGECBCHAIN:
                if (wParam == nextClipboardViewer)
                    nextClipboardViewer = lParam;  //更新nextClipboardViewer
                else if (nextClipboardViewer != IntPtr.Zero)
                {
                    //传递消息
                    SendMessage(nextClipboardViewer, msg, wParam, lParam);
                }
                break;
        }

        return IntPtr.Zero;
    }
}
