/*
 * Modal progress dialog that runs a supplied action once its window both has a handle and has been
 * shown, then lets other threads report status and completion through BeginInvoke. A lock on the
 * form plus the closed and finished flags coordinate those threads with the UI thread: status
 * updates are dropped once closed, and closing is refused until NotifyFinished has run, so Cancel
 * only asks the current worker, or one set later through SetWorker, to stop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class ProgressForm : Form
{
    private volatile DiffReportBase worker;
    private volatile bool closed;
    private MethodInvoker action;
    private volatile bool cancelRequested;
    private volatile bool finished;
    private bool handleCreated;
    private bool shown;
    private IContainer components;
    private Label statusLabel;
    private ProgressBar progressBar;
    private ProgressBar marqueeBar;
    private Button cancelButton;
    private System.Windows.Forms.Timer animationTimer;

    public ProgressForm()
    {
        InitializeComponent();
        ApplyLanguage();
        HandleCreated += new EventHandler(OnHandleCreated);
        StartAnimation();
    }

    private void ApplyLanguage()
    {
        Text = StringTable.PassThrough(StringTable.Text051);
        cancelButton.Text = StringTable.PassThrough(StringTable.Text002);
    }

    public MethodInvoker ActionInvoker
    {
        set
        {
            action = value;
        }
    }

    private void StartAnimation()
    {
        animationTimer.Interval = 200;
        animationTimer.Enabled = true;
        animationTimer.Tick += new EventHandler(OnTimerTick);
    }

    /// <summary>
    /// Steps the marquee bar by 20 every 200 ms and wraps past Maximum; with the default 0 to 100
    /// range, 80 goes to 100, then 120 exceeds 100 and resets to 0.
    /// </summary>
    private void OnTimerTick(object sender, EventArgs e)
    {
        int value = marqueeBar.Value + 20;
        if (value > marqueeBar.Maximum)
        {
            value = marqueeBar.Minimum;
        }
        marqueeBar.Value = value;
    }

    private void OnHandleCreated(object sender, EventArgs e)
    {
        handleCreated = true;
        RunActionWhenReady();
    }

    private void OnShown(object sender, EventArgs e)
    {
        shown = true;
        RunActionWhenReady();
    }

    /// <summary>
    /// Either event may come first, so both call here; clearing action after it runs keeps it from
    /// running a second time.
    /// </summary>
    private void RunActionWhenReady()
    {
        if (handleCreated && shown && action != null)
        {
            action.Invoke();
            action = null;
        }
    }

    /// <summary>
    /// Setting finished under the lock guarantees the closing handler sees it; the close itself is
    /// queued onto the UI thread with BeginInvoke.
    /// </summary>
    public void NotifyFinished()
    {
        lock (this)
        {
            finished = true;
            if (!closed)
            {
                BeginInvoke(new MethodInvoker(CloseWithSuccess));
            }
        }
    }

    private void CloseWithSuccess()
    {
        lock (this)
        {
            if (!closed)
            {
                // Setting DialogResult makes ShowDialog close the form, which raises FormClosing;
                // finished is already true, so the handler lets it through.
                DialogResult = DialogResult.OK;
                closed = true;
            }
        }
    }

    public void SetStatusAsync(string text, int percent)
    {
        lock (this)
        {
            if (!closed)
            {
                BeginInvoke(new StatusTextUpdater(UpdateStatus), new object[] { text, percent });
            }
        }
    }

    private void UpdateStatus(string text, int percent)
    {
        lock (this)
        {
            if (closed)
            {
                return;
            }
            statusLabel.Text = text;
            if (percent >= 0 && percent <= 100)
            {
                // Scales percent to the bar's range; with Maximum 100 and percent 37 the value is
                // 37, and a percent outside 0 to 100 updates only the text.
                progressBar.Value = progressBar.Maximum * percent / 100;
            }
        }
    }

    /// <summary>
    /// Replays a cancel that arrived before any worker existed, as recorded by OnFormClosing in
    /// cancelRequested.
    /// </summary>
    public void SetWorker(DiffReportBase newWorker)
    {
        lock (this)
        {
            worker = newWorker;
            if (cancelRequested)
            {
                newWorker.Cancel();
            }
        }
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        lock (this)
        {
            if (worker == null)
            {
                cancelRequested = true;
            }
            else
            {
                worker.Cancel();
            }
            // Cancel or Escape only asks the worker to stop; the window stays open until
            // NotifyFinished sets finished.
            if (!finished)
            {
                e.Cancel = true;
                return;
            }
            // Reached only after NotifyFinished; marking closed makes later status calls no-ops.
            animationTimer.Enabled = false;
            closed = true;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        statusLabel = new Label();
        progressBar = new ProgressBar();
        marqueeBar = new ProgressBar();
        cancelButton = new Button();
        animationTimer = new System.Windows.Forms.Timer(components);
        SuspendLayout();
        // 
        // statusLabel
        // 
        statusLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        statusLabel.AutoSize = true;
        statusLabel.Location = new Point(12, 9);
        statusLabel.Name = "statusLabel";
        statusLabel.Size = new Size(55, 13);
        statusLabel.TabIndex = 0;
        // 
        // progressBar
        // 
        progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        progressBar.Location = new Point(12, 80);
        progressBar.Name = "progressBar";
        progressBar.Size = new Size(310, 23);
        progressBar.TabIndex = 1;
        // 
        // marqueeBar
        // 
        marqueeBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        marqueeBar.Location = new Point(12, 120);
        marqueeBar.Name = "marqueeBar";
        marqueeBar.Size = new Size(310, 23);
        marqueeBar.Style = ProgressBarStyle.Marquee;
        marqueeBar.TabIndex = 2;
        // 
        // cancelButton
        // 
        cancelButton.Anchor = AnchorStyles.Bottom;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(130, 158);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 3;
        cancelButton.UseVisualStyleBackColor = true;
        // 
        // ProgressForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new Size(334, 184);
        Controls.Add(cancelButton);
        Controls.Add(marqueeBar);
        Controls.Add(progressBar);
        Controls.Add(statusLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ProgressForm";
        StartPosition = FormStartPosition.CenterParent;
        Shown += new EventHandler(OnShown);
        FormClosing += new FormClosingEventHandler(OnFormClosing);
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Signature SetStatusAsync uses to marshal text and percent to UpdateStatus through
    /// BeginInvoke.
    /// </summary>
    private delegate void StatusTextUpdater(string text, int percent);
}
