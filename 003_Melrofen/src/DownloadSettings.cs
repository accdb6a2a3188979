using System;

/// <summary>
/// Holds the settings and state of one download; only FileName and LocalPath can change after
/// construction, every other value is fixed by the constructor.
/// </summary>
internal sealed class DownloadSettings
{
	private bool isValid;
	private DownloadInfo info;
	private string fileName;
	private string localPath;
	private DownloadStatus status;
	private bool isEnabled;
	private int retries;
	private ColorMode options;
	private DownloadHandler handler;
	private int cacheAge;
	private bool isCached;
	private bool isCompressed;
	private bool isPaused;
	private bool isRequired;
	private bool isHidden;
	private int priority;
	private int weight;
	private int maxSize;
	private int minSize;
	private int level;
	private int mode;
	private int offset;
	private int length;
	private int flags;
	private string title;
	private string description;

	/// <summary>
	/// Settable so the target name can be adjusted after the record is built.
	/// </summary>
	public string FileName
	{
		get
		{
			return this.fileName;
		}
		set
		{
			this.fileName = value;
		}
	}

	/// <summary>
	/// Settable so the destination can be changed after construction without rebuilding the record.
	/// </summary>
	public string LocalPath
	{
		get
		{
			return this.localPath;
		}
		set
		{
			this.localPath = value;
		}
	}

	public bool IsValid
	{
		get
		{
			return this.isValid;
		}
	}

	public DownloadInfo Info
	{
		get
		{
			return this.info;
		}
	}

	public DownloadStatus Status
	{
		get
		{
			return this.status;
		}
	}

	public bool IsEnabled
	{
		get
		{
			return this.isEnabled;
		}
	}

	public int Retries
	{
		get
		{
			return this.retries;
		}
	}

	public ColorMode Options
	{
		get
		{
			return this.options;
		}
	}

	public DownloadHandler Handler
	{
		get
		{
			return this.handler;
		}
	}

	public bool IsCached
	{
		get
		{
			return this.isCached;
		}
	}

	public int CacheAge
	{
		get
		{
			return this.cacheAge;
		}
	}

	public bool IsCompressed
	{
		get
		{
			return this.isCompressed;
		}
	}

	public bool IsPaused
	{
		get
		{
			return this.isPaused;
		}
	}

	public bool IsRequired
	{
		get
		{
			return this.isRequired;
		}
	}

	public bool IsHidden
	{
		get
		{
			return this.isHidden;
		}
	}

	public int Priority
	{
		get
		{
			return this.priority;
		}
	}

	public int Weight
	{
		get
		{
			return this.weight;
		}
	}

	public int MaxSize
	{
		get
		{
			return this.maxSize;
		}
	}

	public int MinSize
	{
		get
		{
			return this.minSize;
		}
	}

	public int Level
	{
		get
		{
			return this.level;
		}
	}

	public int Mode
	{
		get
		{
			return this.mode;
		}
	}

	public int Offset
	{
		get
		{
			return this.offset;
		}
	}

	public int Length
	{
		get
		{
			return this.length;
		}
	}

	public int Flags
	{
		get
		{
			return this.flags;
		}
	}

	public string Title
	{
		get
		{
			return this.title;
		}
	}

	public string Description
	{
		get
		{
			return this.description;
		}
	}

	/// <summary>
	/// Takes every value positionally; arguments of the same type, such as the many ints, are easy
	/// to swap by mistake, so keep call sites in this exact parameter order.
	/// </summary>
	public DownloadSettings(string fileName, string localPath, bool isValid, DownloadInfo info, DownloadStatus status, bool isEnabled, int retries, ColorMode options, DownloadHandler handler, bool isCached, int cacheAge, bool isCompressed, bool isPaused, bool isRequired, bool isHidden, int priority, int weight, int maxSize, int minSize, int level, int mode, int offset, int length, int flags, string title, string description)
	{
		this.fileName = fileName;
		this.localPath = localPath;
		this.isValid = isValid;
		this.info = info;
		this.status = status;
		this.isEnabled = isEnabled;
		this.retries = retries;
		this.options = options;
		this.handler = handler;
		this.isCached = isCached;
		this.cacheAge = cacheAge;
		this.isCompressed = isCompressed;
		this.isPaused = isPaused;
		this.isRequired = isRequired;
		this.isHidden = isHidden;
		this.priority = priority;
		this.weight = weight;
		this.maxSize = maxSize;
		this.minSize = minSize;
		this.level = level;
		this.mode = mode;
		this.offset = offset;
		this.length = length;
		this.flags = flags;
		this.title = title;
		this.description = description;
	}
}
