/*
 * Downloads one URL into a local file through asynchronous HttpWebRequest calls while the calling
 * thread blocks. The constructor creates the file and the request. Download starts
 * BeginGetResponse and then waits on a ManualResetEvent, which OnResponse or OnRead sets on
 * completion, failure or cancellation. OnRead writes each chunk, reports progress and issues the
 * next BeginRead from inside its own callback. The callbacks record errors in HasFailed and
 * ErrorMessage rather than throwing them, and Close releases the writer and file.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

internal class UpdateDownloader
{
	/// <summary>
	/// Size of each buffer, and the most bytes any single BeginRead asks for.
	/// </summary>
	private const int BufferSize = 102400;

	private string url;

	private FileStream fileStream;

	private BinaryWriter writer;

	private bool disposed;

	/// <summary>
	/// Volatile so that a Cancel call from another thread sees the request.
	/// </summary>
	private volatile HttpWebRequest request;

	private UpdateDownloader.ProgressHandler progressCallback;

	public UpdateDownloader.ProgressHandler ProgressCallback
	{
		set
		{
			this.progressCallback = value;
		}
	}

	private volatile bool hasFailed;

	public bool HasFailed
	{
		get
		{
			return this.hasFailed;
		}
	}

	private volatile string errorMessage;

	public string ErrorMessage
	{
		get
		{
			return this.errorMessage;
		}
	}

	public UpdateDownloader(string url, string fileName)
	{
		this.url = url;
		// FileMode.Create truncates any existing file, which stays open until Close.
		this.fileStream = new FileStream(fileName, FileMode.Create);
		this.writer = new BinaryWriter(this.fileStream);
		this.request = (HttpWebRequest)WebRequest.Create(url);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (!this.disposed && disposing)
		{
			if (this.writer != null)
			{
				this.writer.Close();
			}
			if (this.fileStream != null)
			{
				this.fileStream.Close();
			}
		}
		this.disposed = true;
	}

	public void Close()
	{
		this.Dispose(true);
	}

	public void Cancel()
	{
		if (this.request != null)
		{
			// Abort makes the pending call throw a WebException with status RequestCanceled, which
			// the callbacks treat as a stop, not a failure.
			this.request.Abort();
		}
	}

	public void Download()
	{
		UpdateDownloader.DownloadState state = new UpdateDownloader.DownloadState();
		try
		{
			try
			{
				ManualResetEvent doneSignal = new ManualResetEvent(false);
				state.Request = this.request;
				state.DoneSignal = doneSignal;
				state.Writer = this.writer;
				// The callback is captured here, so ProgressCallback must be set before Download
				// to have any effect.
				state.Progress = this.progressCallback;
				this.request.BeginGetResponse(new AsyncCallback(this.OnResponse), state);
				doneSignal.WaitOne();
				doneSignal.Close();
			}
			catch (WebException ex)
			{
				// A synchronous cancellation is swallowed, so Download returns without marking
				// failure; other web errors are recorded and rethrown.
				if (ex.Status != WebExceptionStatus.RequestCanceled)
				{
					this.hasFailed = true;
					this.errorMessage = ex.Message;
					throw ex;
				}
			}
		}
		finally
		{
			// The response is closed after the wait whether or not the download succeeded.
			if (state.Response != null)
			{
				state.Response.Close();
			}
		}
	}

	private void OnResponse(IAsyncResult asyncResult)
	{
		UpdateDownloader.DownloadState state = null;
		try
		{
			state = (UpdateDownloader.DownloadState)asyncResult.AsyncState;
			HttpWebRequest httpWebRequest = state.Request;
			// Throws a WebException for HTTP errors or an aborted request.
			state.Response = (HttpWebResponse)httpWebRequest.EndGetResponse(asyncResult);
			Stream responseStream = state.Response.GetResponseStream();
			state.ResponseStream = responseStream;
			responseStream.BeginRead(state.Buffer, 0, BufferSize, new AsyncCallback(this.OnRead), state);
		}
		catch (WebException ex)
		{
			if (ex.Status != WebExceptionStatus.RequestCanceled)
			{
				this.hasFailed = true;
				this.errorMessage = ex.Message;
				if (state != null)
				{
					state.DoneSignal.Set();
				}
				return;
			}
			// Cancellation releases Download without setting HasFailed.
			if (state != null)
			{
				state.DoneSignal.Set();
			}
		}
		catch
		{
			// Any non-web error, such as a file write failure, is recorded with a resource
			// message.
			this.hasFailed = true;
			this.errorMessage = ResourceText.bxq(50185);
			if (state != null)
			{
				state.DoneSignal.Set();
			}
		}
	}

	private void OnRead(IAsyncResult asyncResult)
	{
		UpdateDownloader.DownloadState state = null;
		try
		{
			state = (UpdateDownloader.DownloadState)asyncResult.AsyncState;
			Stream responseStream = state.ResponseStream;
			int bytesRead = responseStream.EndRead(asyncResult);
			BinaryWriter binaryWriter = state.Writer;
			if (bytesRead > 0)
			{
				binaryWriter.Write(state.Buffer, 0, bytesRead);
				state.BytesReceived += bytesRead;
				if (state.Progress != null)
				{
					long contentLength = state.Response.ContentLength;
					// ContentLength is -1 when unknown, so then, or on any overrun, progress reads
					// 10 of 100; for example, 150 bytes against 100 reports 10/100.
					if (state.BytesReceived <= contentLength)
					{
						state.Progress(state.BytesReceived, contentLength);
					}
					else
					{
						state.Progress(10L, 100L);
					}
				}
				// Returns without signalling, because only a zero-byte read marks the end.
				responseStream.BeginRead(state.Buffer, 0, BufferSize, new AsyncCallback(this.OnRead), state);
				return;
			}
			responseStream.Close();
		}
		catch (WebException ex)
		{
			if (ex.Status != WebExceptionStatus.RequestCanceled)
			{
				this.hasFailed = true;
				this.errorMessage = ex.Message;
				if (state != null)
				{
					state.DoneSignal.Set();
				}
				return;
			}
		}
		catch
		{
			this.hasFailed = true;
			this.errorMessage = ResourceText.bxq(50235);
			if (state != null)
			{
				state.DoneSignal.Set();
			}
			return;
		}
		// Reached after the end of the stream or a cancelled read, releasing Download.
		if (state != null)
		{
			state.DoneSignal.Set();
		}
	}

	public class DownloadState
	{
		public BinaryWriter Writer;

		public byte[] Buffer;

		public HttpWebRequest Request;

		public HttpWebResponse Response;

		public Stream ResponseStream;

		public ManualResetEvent DoneSignal;

		public UpdateDownloader.ProgressHandler Progress;

		public long BytesReceived;

		public DownloadState()
		{
			// Each download gets one buffer, reused by every read.
			this.Buffer = new byte[BufferSize];
		}
	}

	public delegate void ProgressHandler(long bytesReceived, long totalBytes);
}
