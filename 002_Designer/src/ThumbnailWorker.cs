/*
 * RunLoop runs on a worker thread and wakes every 100 ms. When its countdown reaches zero, it
 * takes one pending document and posts the rendering to the dispatcher at SystemIdle priority. The
 * isRendering flag keeps at most one such render outstanding. The pending queue is shared with
 * callers on the UI thread and guarded by locker. Each render resets interval from its own
 * duration, so slow pages space out later work.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Designer.Core.Documents;

/// <summary>
/// Renders page thumbnails one by one when the UI thread is idle.
/// </summary>
internal sealed class ThumbnailWorker
{
    private Dispatcher dispatcher;
    private DocumentView view;
    /// <summary>
    /// Counted in loop steps of about 100 ms. It starts at 0, so the first pending document is
    /// taken on the first wake-up.
    /// </summary>
    private long interval;
    private long countdown;
    private bool isRendering;
    private Queue<AbstractDocumentInfo> pending = new Queue<AbstractDocumentInfo>();
    private object locker = new object();

    public ThumbnailWorker(Dispatcher dispatcher, ImageStore images, ControlRepository controls)
    {
        this.dispatcher = dispatcher;
        view = new DocumentView(images, controls);
    }

    public void RunLoop()
    {
        while (true)
        {
            Thread.Sleep(100);
            // Each pass of the infinite loop sleeps 100 ms and lowers the countdown by one step.
            countdown--;
            if (countdown <= 0L)
            {
                countdown = interval;
                lock (locker)
                {
                    // A document stays queued while a render is outstanding and is picked up on a
                    // later countdown.
                    if (pending.Count != 0 && !isRendering)
                    {
                        AbstractDocumentInfo document = pending.Dequeue();
                        BeginRender(document);
                    }
                }
            }
        }
    }

    public void ClearPending()
    {
        lock (locker)
        {
            pending.Clear();
        }
    }

    private void BeginRender(AbstractDocumentInfo document)
    {
        isRendering = true;
        // The lambda renders on the dispatcher thread and then clears the flag, allowing the next
        // dequeue.
        dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(() =>
        {
            RenderThumbnail(document);
            isRendering = false;
        }));
    }

    public void RenderThumbnail(AbstractDocumentInfo document)
    {
        long start = DateTime.Now.Ticks;
        // Documents without loaded data are skipped, and interval keeps its previous value.
        if (document.GetData() == null)
            return;

        view.RenderDocument(document);
        StoreThumbnail(view.GetCanvas(), document);
        view.ResetRenderer();

        long end = DateTime.Now.Ticks;
        // Ticks are 100 ns, so /10000 gives ms and /100 gives loop steps, times 3. A 450 ms render
        // gives 4 steps × 3 = 12 steps, about 1.2 s. Anything under 200 ms gives 0 or 3, and the
        // floor makes the minimum 2.
        interval = Math.Max(2L, (end - start) / 10000L / 100L * 3L);
    }

    public void EnqueueAll(IEnumerable<AbstractDocumentInfo> documents)
    {
        lock (locker)
        {
            foreach (AbstractDocumentInfo document in documents)
            {
                // The Contains check keeps each document in the queue at most once.
                if (!pending.Contains(document))
                    pending.Enqueue(document);
            }
        }
    }

    public void Enqueue(AbstractDocumentInfo document)
    {
        lock (locker)
        {
            if (!pending.Contains(document))
                pending.Enqueue(document);
        }
    }

    private void StoreThumbnail(Canvas canvas, AbstractDocumentInfo document)
    {
        // The canvas is captured scaled to 125×94. Freeze makes the bitmap immutable before it is
        // stored on the document.
        RenderTargetBitmap bitmap = ImageCapture.CaptureScaled(canvas, new Size(125d, 94d));
        bitmap.Freeze();
        document.Thumbnail = bitmap;
    }
}
