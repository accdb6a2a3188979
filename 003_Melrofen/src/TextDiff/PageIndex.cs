/*
 * Indexes the positions of each marker character in one node collection, then pairs spans of
 * another collection with those positions. BuildIndex must run before enumerating, or nothing is
 * yielded. ClearLists empties the lists but keeps their markers.
 */
using System.Collections.Generic;

namespace TextDiff
{
	internal sealed class PageIndex : NodeBase, IEnumerable<IndexEntry>
	{
		private Dictionary<char, List<int>> positionsByMarker;
		private NodeCollection sourceNodes;
		private NodeCollection indexedNodes;
		private int listCapacity;
		private DiffReportBase report;
		private string progressText;
		public PageIndex(NodeCollection source, NodeCollection indexed, DiffReportBase progressReport)
		{
			sourceNodes = source;
			indexedNodes = indexed;
			report = progressReport;
			progressText = StringTable.PassThrough(StringTable.Text055);
			int capacity = CharClassifier.ComputeCapacity(512);
			positionsByMarker = new Dictionary<char, List<int>>(capacity);
			listCapacity = ComputeListCapacity();
		}
		private int ComputeListCapacity()
		{
			// Integer division, for example Depth 1040 gives 20; any Depth below 52 gives 0, so
			// 512 is used instead.
			int capacity = indexedNodes.Depth / 52;
			if (capacity > 0)
			{
				return capacity;
			}
			return 512;
		}
		/// <summary>
		/// Keys remain, so a later BuildIndex appends to these emptied lists.
		/// </summary>
		public void ClearLists()
		{
			Dictionary<char, List<int>>.ValueCollection lists = positionsByMarker.Values;
			List<int> list;
			using (Dictionary<char, List<int>>.ValueCollection.Enumerator enumerator = lists.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					list = enumerator.Current;
					list.Clear();
				}
			}
		}
		public void BuildIndex()
		{
			int step = 1;
			int total = indexedNodes.Depth;
			for (TextSpan span = indexedNodes.Last; span != null; span = span.Next)
			{
				report.ReportProgress(progressText, step++, total);
				char marker = span.Marker;
				List<int> positions;
				// The first sighting of a marker creates its list; later ones append, so positions
				// keep walk order, duplicates included.
				if (!positionsByMarker.TryGetValue(marker, out positions))
				{
					positions = new List<int>(listCapacity);
					positions.Add(span.Position);
					positionsByMarker.Add(marker, positions);
				}
				else
				{
					positions.Add(span.Position);
				}
			}
		}
		IEnumerator<IndexEntry> IEnumerable<IndexEntry>.GetEnumerator()
		{
			for (TextSpan span = sourceNodes.First; span != null; span = span.Previous)
			{
				List<int> positions;
				if (!positionsByMarker.TryGetValue(span.Marker, out positions))
				{
					continue;
				}
				if (positions == null)
				{
					continue;
				}
				int count = positions.Count;
				// Yields one entry per pairing: a marker seen 3 times in the source and 4 times in
				// the index gives 12 entries.
				for (int i = 0; i < count; i++)
				{
					IndexEntry entry = new IndexEntry();
					entry.SourcePosition = span.Position;
					entry.TargetPosition = positions[i];
					yield return entry;
				}
			}
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// The non-generic enumerator delegates to the generic one.
			return ((IEnumerable<IndexEntry>)this).GetEnumerator();
		}
	}
}
