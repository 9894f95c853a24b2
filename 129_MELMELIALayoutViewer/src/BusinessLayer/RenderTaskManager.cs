/*
 * Serialises redraw requests so that only the newest one runs to completion. Redraw runs on the UI
 * thread through the invoker. It makes the request the pending latest task, moves any
 * still-pending one to a preempted list, and hands a RedrawAsync run to the task pit. Each
 * RedrawAsync waits for the previous cancellation chain, then starts its task only if no newer
 * request has replaced it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using MELMELIA.Controls.Threading;
using MELMELIA.LayoutViewer.PresentationLayer;

namespace MELMELIA.LayoutViewer.BusinessLayer {
  [Lifetime(Lifetime.ExternallyOwned, LifetimeScope.RootContainer)]
  internal class RenderTaskManager : IRenderTaskManager {

    public RenderTaskManager(TaskPit taskPit, IRenderer renderer, IUiInvoker uiInvoker) {
      m_taskPit = taskPit;
      m_renderer = renderer;
      m_uiInvoker = uiInvoker;
    }

    /// <summary>
    /// A null argument means the renderer's RePaintAsync is the draw to run.
    /// </summary>
    public void Redraw(Func<Task> newDrawTask = null) {
      m_uiInvoker.PostIfRequired(() => {
        // A request whose RedrawAsync has not started it yet is kept, so the next cancellation
        // pass still runs it and cancels it.
        if (m_latestTask != null)
          m_preemptedTasks.Add(m_latestTask);

        m_latestTask = () => (newDrawTask ?? m_renderer.RePaintAsync)();
        // RedrawAsync runs synchronously up to its first await, so it snapshots the state set just
        // above; the pit receives that already running task.
        m_currentRedrawAsyncTask = RedrawAsync();

        m_taskPit.Begin(() => m_currentRedrawAsyncTask);
      });
    }

    public void ReDrawFade() {
      // The first call always redraws because the last redraw time starts at DateTime.MinValue;
      // later calls redraw only once FadeRefeshRate has passed since the previous redraw.
      var n = DateTime.Now - m_lastRedrawTime;

      if (n > LayoutViewerConstants.FadeRefeshRate) {
        m_lastRedrawTime = DateTime.Now;
        Redraw();
      }
    }

    private async Task RedrawAsync() {
      var latestTask = m_latestTask;
      var preemptedTasks = new List<Func<Task>>(m_preemptedTasks);
      m_preemptedTasks.Clear();

      // Chaining onto the previous cancelling task keeps cancellations in call order;
      // m_startedTask is read now, so the draw running at this moment is the one cancelled.
      m_cancellingTask = CancelAsync(m_cancellingTask, m_startedTask, preemptedTasks);
      await m_cancellingTask;

      // If another Redraw replaced the latest task during the await, that call moved this task to
      // the preempted list, so the newer run handles it.
      if (m_latestTask == latestTask) {
        m_latestTask = null;
        m_startedTask = latestTask();
        await m_startedTask;
        m_startedTask = null;
      }
    }

    private async Task CancelAsync(Task oldCancellingTask, Task oldStartedTask, List<Func<Task>> preemptedTasks) {
      if (oldCancellingTask != null)
        await oldCancellingTask;

      if (oldStartedTask != null) {
        await m_renderer.CancelPaintAsync();
        await oldStartedTask;
      }

      // Each preempted draw is started, then the renderer is asked to cancel painting before the
      // draw is awaited.
      foreach (var preemptedTask in preemptedTasks) {
        var startingTask = preemptedTask();
        await m_renderer.CancelPaintAsync();
        await startingTask;
      }
    }

    private readonly TaskPit m_taskPit;
    private readonly IRenderer m_renderer;
    private readonly IUiInvoker m_uiInvoker;
    private readonly List<Func<Task>> m_preemptedTasks = new List<Func<Task>>();
    private Task m_cancellingTask;
    private Task m_startedTask;
    private Func<Task> m_latestTask;
    private Task m_currentRedrawAsyncTask;
    private DateTime m_lastRedrawTime;
  }
}
