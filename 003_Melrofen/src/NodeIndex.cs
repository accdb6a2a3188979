using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Groups positions of target spans by their Line value so that each source span can be paired with
/// every target span sharing that value.
/// </summary>
internal sealed class NodeIndex : NodeBase, IEnumerable<IndexEntry>, IEnumerable
{
	private Dictionary<int, List<int>> groups;

	private NodeCollection source;

	private NodeCollection target;

	private int groupCapacity;

	private DiffReportBase report;

	private string progressText;

	public NodeIndex(NodeCollection sourceNodes, NodeCollection targetNodes, DiffReportBase progressReport)
	{
		source = sourceNodes;
		target = targetNodes;
		report = progressReport;
		progressText = StringTable.PassThrough(StringTable.Text055);
		// Dictionary sizing is capped at 20000 entries however deep the target is.
		int count = (targetNodes.Depth < 20000) ? targetNodes.Depth : 20000;
		int capacity = CharClassifier.ComputeCapacity(count);
		groups = new Dictionary<int, List<int>>(capacity);
		groupCapacity = ComputeGroupCapacity();
	}

	private int ComputeGroupCapacity()
	{
		// One slot per 2500 of depth, or 10 below a depth of 2500; a depth of 10000 gives 4.
		int capacity = target.Depth / 2500;
		if (capacity <= 0)
		{
			return 10;
		}
		return capacity;
	}

	/// <summary>
	/// Lists are emptied but kept, so keys stay in the dictionary with zero positions.
	/// </summary>
	public void ClearGroups()
	{
		foreach (List<int> positions in groups.Values)
		{
			positions.Clear();
		}
	}

	public void BuildIndex()
	{
		int total = target.Depth;
		int step = 1;
		// Walks from Last along Next, so positions are added in that traversal order.
		TextSpan span = target.Last;
		while (span != null)
		{
			report.ReportProgress(progressText, step++, total);
			int line = span.Line;
			List<int> positions;
			if (groups.TryGetValue(line, out positions))
			{
				positions.Add(span.Position);
			}
			else
			{
				positions = new List<int>(groupCapacity);
				positions.Add(span.Position);
				groups.Add(line, positions);
			}
			span = span.Next;
		}
	}

	IEnumerator<IndexEntry> IEnumerable<IndexEntry>.GetEnumerator()
	{
		// Source is walked from First along Previous, the opposite link to the one used in
		// BuildIndex. The chain runs backward (see NodeCollection), so each span's Previous is the
		// span added after it and every source span is visited in text order.
		for (TextSpan span = source.First; span != null; span = span.Previous)
		{
			List<int> positions;
			groups.TryGetValue(span.Line, out positions);
			if (positions != null)
			{
				int count = positions.Count;
				for (int i = 0; i < count; i++)
				{
					IndexEntry entry = new IndexEntry();
					entry.SourcePosition = span.Position;
					entry.TargetPosition = positions[i];
					yield return entry;
				}
			}
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return ((IEnumerable<IndexEntry>)this).GetEnumerator();
	}
}
