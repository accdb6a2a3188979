/*
 * Runs a report job on the calling thread, records how it ended, and pushes throttled progress to
 * an optional ProgressForm. Start stores the current thread and the form, then Run marks the job
 * running, registers it with the form and calls the subclass's Execute. Run's finally block sets
 * finished, disposes the job and tells the form the job has finished. Cancel aborts the stored
 * thread, and each catch of ThreadAbortException resets the abort so the thread continues past it.
 * Afterwards, the error details, the abort flag and the collected log are read through Report.
 */
using System;
using System.Threading;

abstract class DiffReportBase : IDisposable
{
    private volatile Thread workerThread;
    private volatile bool failed;
    private volatile string errorMessage = "";
    private volatile string stackTrace = "";
    private volatile string errorType = "";
    private volatile bool aborted;
    private DateTime startTime;
    private DateTime endTime;
    private volatile ProgressForm progressForm;
    private volatile bool finished;
    private volatile string log;
    private volatile bool running;
    /// <summary>
    /// Starting at -1 means the first ReportProgress call sees a new total and always updates the
    /// form.
    /// </summary>
    private int lastTotal = -1;
    private int lastValue = -1;
    /// <summary>
    /// Minimum change in value between two redraws while the total stays the same; UpdateStep
    /// recomputes it.
    /// </summary>
    private int step = 1;
    public DiffReportBase()
    {
    }
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected abstract void Dispose(bool disposing);
    protected abstract void Execute();
    public virtual void OnFinished()
    {
    }
    public bool IsFinished
    {
        get
        {
            return finished;
        }
    }
    public void AppendLog(string message)
    {
        if (log == null)
        {
            log = message;
            return;
        }
        // The first message is stored alone; later messages are joined to the log with the text
        // ResourceText.bxq returns.
        log = log + ResourceText.bxq(19141) + message;
    }
    public DiffReportBase.Utilities Report
    {
        get
        {
            // Builds a new snapshot on each call, so it holds the values these fields had at that
            // moment.
            return new DiffReportBase.Utilities(failed, errorMessage, stackTrace, errorType, aborted, log);
        }
    }
    private void UpdateStep(int total)
    {
        if (total < 50)
        {
            step = 1;
            return;
        }
        // Example: a total of 1000 gives a step of 20, so there are about 50 redraws over the run.
        step = total / 50;
    }
    public void ReportProgress(string message, int value, int total)
    {
        ReportProgress(message, value, total, false);
    }
    public void ReportProgress(string message, int value, int total, bool force)
    {
        // A new total or a forced call always redraws and resets the step for that total.
        if (total != lastTotal || force)
        {
            UpdateProgress(message, value, total);
            lastValue = value;
            UpdateStep(total);
        }
        else if (value > lastValue + step || value < lastValue)
        {
            UpdateProgress(message, value, total);
            lastValue = value;
        }
        lastTotal = total;
    }
    private void UpdateProgress(string message, int value, int total)
    {
        int percent = 0;
        if (progressForm == null)
        {
            return;
        }
        if (total > 0)
        {
            // Integer percent, for example 37 of 200 gives 18; a total of zero or less leaves it
            // at 0.
            percent = value * 100 / total;
        }
        progressForm.SetStatusAsync(message, percent);
    }
    public void Notify(string message, int value)
    {
        if (progressForm != null)
        {
            // Sends the value directly as the percent, without the throttling ReportProgress
            // applies.
            progressForm.SetStatusAsync(message, value);
        }
    }
    public void Start(ProgressForm form)
    {
        // Cancel aborts the thread that runs Execute, wherever the job was created.
        workerThread = Thread.CurrentThread;
        progressForm = form;
        try
        {
            Run();
        }
        catch (ThreadAbortException)
        {
            // Resetting the abort lets Start return normally instead of the abort rising again at
            // the end of the catch.
            Thread.ResetAbort();
        }
        catch (Exception ex)
        {
            failed = true;
            errorMessage = ex.Message;
            stackTrace = ex.StackTrace;
            errorType = ex.GetType().ToString();
        }
    }
    private void Run()
    {
        try
        {
            try
            {
                running = true;
                if (progressForm != null)
                {
                    progressForm.SetWorker(this);
                }
                startTime = DateTime.Now;
                Execute();
                running = false;
            }
            catch (ThreadAbortException)
            {
                // Recorded so that Report can show the job was cancelled rather than failed.
                aborted = true;
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                failed = true;
                errorMessage = ex.Message;
                stackTrace = ex.StackTrace;
                errorType = ex.GetType().ToString();
            }
        }
        finally
        {
            // Set before disposal and the form notice, so IsFinished is already true and Cancel
            // does nothing once the form is told.
            finished = true;
            if (aborted)
            {
                OnFinished();
            }
            Dispose();
            endTime = DateTime.Now;
            if (progressForm != null)
            {
                progressForm.NotifyFinished();
            }
        }
    }
    public void Cancel()
    {
        // running is cleared only when Execute returns normally, so Cancel does nothing before Run
        // starts or after the job ends.
        if (!finished && running)
        {
            workerThread.Abort();
        }
    }
    /// <summary>
    /// Read-only copy of a job's outcome, filled once through the constructor.
    /// </summary>
    public class Utilities
    {
        private bool failed;
        private string errorMessage;
        private string stackTrace;
        private string errorType;
        private bool aborted;
        private string log;
        public bool Failed
        {
            get
            {
                return failed;
            }
        }
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
        }
        public string StackTrace
        {
            get
            {
                return stackTrace;
            }
        }
        public string ErrorType
        {
            get
            {
                return errorType;
            }
        }
        public bool Aborted
        {
            get
            {
                return aborted;
            }
        }
        public string Log
        {
            get
            {
                return log;
            }
        }
        public Utilities(bool failed, string errorMessage, string stackTrace, string errorType, bool aborted, string log)
        {
            this.failed = failed;
            this.errorMessage = errorMessage;
            this.stackTrace = stackTrace;
            this.errorType = errorType;
            this.aborted = aborted;
            this.log = log;
        }
    }
}
