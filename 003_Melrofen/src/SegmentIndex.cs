/*
 * Pairs segments of two SegmentLists that share a Group value. WriteGroups walks the second list,
 * reports progress at each step, and records for every group the Index of each segment in it.
 * Enumeration then walks the first list and yields one IndexEntry for each index recorded under
 * that segment's group. WriteGroups must run before enumerating, or nothing is yielded.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class SegmentIndex : IEnumerable<IndexEntry> {
    /// <summary>
    /// Maps a Group value to the Index values of second-list segments in that group, in walk order;
    /// a Group still at -1 is keyed like any other value.
    /// </summary>
    private Dictionary<int, System.Collections.Generic.List<int>> groups;
    private SegmentList first;
    private SegmentList second;
    private DiffReportBase report;
    private string progressText;

    public SegmentIndex( SegmentList firstList, SegmentList secondList, DiffReportBase reportBase ) {
        first = firstList;
        second = secondList;
        progressText = StringTable.PassThrough( StringTable.Text055 );

        report = reportBase;

        groups = new Dictionary<int, System.Collections.Generic.List<int>>( CharClassifier.ComputeCapacity( secondList.Count ) );
    }

    public void ClearGroups() {
        Dictionary<int, System.Collections.Generic.List<int>>.ValueCollection values = groups.Values;

        // Keys stay with empty lists, so enumeration yields nothing for them until WriteGroups
        // adds indices again.
        foreach( System.Collections.Generic.List<int> indices in values ) {
            indices.Clear();
        }
    }

    public void WriteGroups() {
        int total = second.LinkedCount;
        int step = 1;

        int group;

        System.Collections.Generic.List<int> indices;

        // Running this again without ClearGroups appends the same indices a second time, and
        // enumeration then yields duplicate pairs.
        for( TextSegment segment = second.Last ; segment != null ; segment = segment.Next ) {
            report.ReportProgress( progressText, step++, total );

            group = segment.Group;

            if( groups.TryGetValue( group, out indices ) ) {
                indices.Add( segment.Index );
            } else {
                indices = new System.Collections.Generic.List<int>();
                indices.Add( segment.Index );
                groups.Add( group, indices );
            }
        }
    }

    IEnumerator<IndexEntry> IEnumerable<IndexEntry>.GetEnumerator() {
        // One entry value is reused. IndexEntry is a struct, so each yield hands out a copy.
        IndexEntry entry = default( IndexEntry );

        for( TextSegment segment = first.First ; segment != null ; segment = segment.Previous ) {
            System.Collections.Generic.List<int> indices;

            // For example, second segments with Index 0, 1, 2 in groups 5, 5, 7 give {5: [0, 1],
            // 7: [2]}, and a first segment with Index 3 in group 5 then yields (3, 0) and (3, 1).
            if( groups.TryGetValue( segment.Group, out indices ) && ( indices != null ) ) {
                int count = indices.Count;

                for( int position = 0 ; position < count ; ++position ) {
                    entry.SourcePosition = segment.Index;
                    entry.TargetPosition = indices[ position ];
                    yield return entry;
                }
            }
        }
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return ( (IEnumerable<IndexEntry>)this ).GetEnumerator();
    }
}
