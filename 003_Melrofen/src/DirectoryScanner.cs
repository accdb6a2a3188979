/*
 * Walks a left and a right directory tree and fills a list and an index map, both supplied by the
 * caller, with one entry per visible file. Subdirectories are walked only when recursion is on.
 * Left files go into a lookup, and each right file that finds an equal left entry there is
 * compared by contents using two shared read buffers. Both entries are then linked to each other
 * and marked failed, modified or identical. The left side must be scanned fully first, since
 * matching only looks back into left entries.
 */
using System;
using System.Collections.Generic;
using System.IO;

sealed class DirectoryScanner : DiffReportBase {
	private const int ProgressSteps = 20;
	private bool disposed;
	private string leftPath;
	private string rightPath;
	/// <summary>
	/// Shared by both sides so every entry gets a distinct key in the index map.
	/// </summary>
	private int nextIndex;
	private System.Collections.Generic.List<FileEntry> entries;
	private System.Collections.Generic.Dictionary<int, FileEntry> entriesByIndex;
	/// <summary>
	/// Key and value are the same entry, so matching uses FileEntry's own equality and hash code.
	/// </summary>
	private System.Collections.Generic.Dictionary<FileEntry, FileEntry> leftEntries;
	private int leftDepth;
	private int rightDepth;
	private byte[] leftBuffer;
	private byte[] rightBuffer;
	private bool recursive;
	public DirectoryScanner(string left, string right, System.Collections.Generic.List<FileEntry> entryList, System.Collections.Generic.Dictionary<int, FileEntry> entryMap, bool scanSubdirectories) {
		leftPath = left;
		rightPath = right;
		leftDepth = FileEntry.ParseDepth(left);
		rightDepth = FileEntry.ParseDepth(right);
		leftBuffer = new byte[51200];
		rightBuffer = new byte[51200];
		leftEntries = new System.Collections.Generic.Dictionary<FileEntry, FileEntry>(2048);
		entries = entryList;
		entriesByIndex = entryMap;
		recursive = scanSubdirectories;
		// Clearing here leaves only this scan's results in the caller's collections.
		entryList.Clear();
		entryMap.Clear();
	}
	protected override void Execute() {
		int progress = 1;
		ScanDirectory(new DirectoryInfo(leftPath), true, ref progress);
		ScanDirectory(new DirectoryInfo(rightPath), false, ref progress);
	}
	private void ScanDirectory(DirectoryInfo directory, bool isLeft, ref int progress) {
			var message = string.Format(StringTable.PassThrough(StringTable.Text061), directory.Name);
			// Wraps the counter: after step 20 is reported the next directory reports step 1
			// again.
			if(progress > ProgressSteps)
				progress = 1;
			ReportProgress(message, progress, ProgressSteps, true);
			++progress;
			FileInfo[] files = null;
			try {
				files = directory.GetFiles();
			}
			catch(System.Threading.ThreadAbortException) {
				// Thread aborts propagate; any other listing failure leaves files null, so this
				// directory's files are skipped while its subdirectories are still tried.
				throw;
			}
			catch {}
			if(files != null) {
				FileEntry entry;
				for(var i = 0; i < files.Length; ++i) {
					var file = files[i];
					if(!IsVisible(file))
						continue;
					entry = CreateEntry(file, nextIndex, isLeft);
					if(isLeft) {
						// Dictionary.Add throws if an equal left entry is already present.
						leftEntries.Add(entry, entry);
					} else {
						FileEntry match;
						if(leftEntries.TryGetValue(entry, out match)) {
							var differ = !match.ContentsMatch(entry, out var failed, leftBuffer, rightBuffer, this);
							match.Parent = entry;
							entry.Parent = match;
							if(failed) {
								entry.Kind = FileEntry.EntryKind.Failed;
								match.Kind = FileEntry.EntryKind.Failed;
							} else {
								if(differ) {
									entry.Kind = FileEntry.EntryKind.Modified;
									match.Kind = FileEntry.EntryKind.Modified;
								} else {
									entry.Kind = FileEntry.EntryKind.Identical;
									match.Kind = FileEntry.EntryKind.Identical;
								}
							}
						}
					}
					// Every visible file is recorded, whether or not it found a match.
					entries.Add(entry);
					entriesByIndex.Add(nextIndex, entry);
					++nextIndex;
				}
			}
			DirectoryInfo[] subdirectories = null;
			try {
				if(recursive)
					subdirectories = directory.GetDirectories();
			} catch(System.Threading.ThreadAbortException) {
				throw;
			}
			catch {}
			if(subdirectories == null)
				return;
			foreach(var subdirectory in subdirectories) {
				if(!IsVisible(subdirectory))
					continue;
				ScanDirectory(subdirectory, isLeft, ref progress);
			}
	}
	private static bool IsVisible(FileSystemInfo info) {
		bool visible = true;
		try {
			FileAttributes attributes = info.Attributes;
			// Any one of these attributes excludes a file or directory.
			if((attributes & FileAttributes.System) == FileAttributes.System || (attributes & FileAttributes.Hidden) == FileAttributes.Hidden || (attributes & FileAttributes.Device) == FileAttributes.Device || (attributes & FileAttributes.Temporary) == FileAttributes.Temporary)
				visible = false;
		}
		catch(System.Threading.ThreadAbortException) {
			throw;
		}
		catch {
			// An item whose attributes cannot be read is treated as hidden.
			visible = false;
		}
		return visible;
	}
	private FileEntry CreateEntry(FileInfo file, int index, bool isLeft) {
			// Each property is read in its own try, so one failure keeps the others, with
			// fallbacks of "?", zero length and DateTime.MinValue.
			string fullName = "?";
			long length = 0L;
			DateTime lastWrite = DateTime.MinValue;
			try {
				fullName = file.FullName;
			}
			catch {}
			try {
				length = file.Length;
			}
			catch {}
			try {
				lastWrite = file.LastWriteTime;
			}
			catch {}
			return new FileEntry(isLeft, index, fullName, length, lastWrite, isLeft ? leftDepth : rightDepth);
	}
	protected override void Dispose(bool disposing) {
		// Repeated calls return at once after the first.
		if(disposed)
			return;
		disposed = true;
	}
}
