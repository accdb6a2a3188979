/// <summary>
/// Finds a longest chain of match pairs whose positions rise strictly on both sides, and returns
/// that chain as an ordered table. The constructor sizes the threshold and node arrays to the
/// shorter length plus one, then calls ResetNodes. AddItems reads the match sequence and keeps two
/// things for each chain length k: in thresholds[k], the smallest second position that ends a chain
/// of that length, and in links[k], that chain's last node. BuildTable then walks the longest chain
/// back through its node links. Call ResetNodes before reusing the instance for a new set of
/// matches.
/// </summary>
internal sealed class ChainIndex {
    private int firstLength;
    private int secondLength;
    private int maxLength;
    private int[] thresholds;
    private ChainIndex.ChainNode[] links;
    private System.Collections.Generic.IEnumerable<IndexEntry> matches;
    private DiffReportBase report;
    public ChainIndex(int firstLength, int secondLength, System.Collections.Generic.IEnumerable<IndexEntry> matches, DiffReportBase report) {
        this.matches = matches;
        this.firstLength = firstLength;
        this.secondLength = secondLength;
        this.report = report;
        // A chain uses each position at most once on each side, so its length can never exceed the
        // shorter of the two lengths.
        maxLength = firstLength < secondLength ? firstLength : secondLength;
        if (firstLength == 0 || secondLength == 0) {
            throw new ApplicationFailureException(ResourceText.bxq(7293));
        }
        thresholds = new int[maxLength + 1];
        ResetNodes();
    }
    public void ResetNodes() {
        if (links == null) {
            links = new ChainIndex.ChainNode[maxLength + 1];
        } else {
            // Thresholds are reset as well, so the next AddItems pass starts with no chains.
            System.Array.Clear(links, 0, links.Length);
        }
        InitializeThresholds();
    }
    public void AddItems(int step) {
        if (FlagSource.ckv()) {
            return;
        }
        string message = string.Format(StringTable.PassThrough(StringTable.Text054), step);
        foreach (IndexEntry entry in matches) {
            int first = entry.SourcePosition;
            int second = entry.TargetPosition;
            report.ReportProgress(message, first, firstLength);
            // The returned k satisfies thresholds[k-1] < second <= thresholds[k], so this match
            // can extend a chain of length k-1.
            int index = FindThresholdIndex(second);
            // If the value is equal, a chain of this length already ends at the same second
            // position, so nothing changes.
            if (second < thresholds[index]) {
                thresholds[index] = second;
                // The new node points at the current end of the chain one shorter. Nodes are never
                // modified after creation, so that older chain stays intact even after
                // links[index-1] is replaced.
                links[index] = new ChainIndex.ChainNode(first, second, links[index - 1]);
            }
        }
    }
    public int[,] BuildTable(out int longestRun) {
        longestRun = 0;
        int length = 0;
        for (int index = 0; index <= maxLength; index++) {
            // Unused lengths keep the secondLength sentinel, so the highest filled index gives the
            // longest chain. For example, thresholds [-1,3,7,10] with secondLength 10 gives length
            // 2.
            if (thresholds[index] != secondLength && index > length) {
                length = index;
            }
        }
        // Null is returned when no match was ever added.
        if (length == 0) {
            return null;
        }
        int[,] table = new int[length, 2];
        // The chain is walked from its end, so rows are filled from the last one back and end up
        // in ascending order.
        int row = length - 1;
        int run = 1;
        int previousFirst = -1;
        int previousSecond = -1;
        for (ChainIndex.ChainNode node = links[length]; node != null; node = node.previous) {
            int first = node.offset;
            int second = node.targetOffset;
            table[row, 0] = first;
            table[row, 1] = second;
            // Walking (7,8), then (3,6), then (2,5): (3,6) breaks the run, giving longestRun 1,
            // and (2,5) then continues it to run 2. The final check after the loop sets longestRun
            // to 2.
            if (first == previousFirst - 1 && second == previousSecond - 1) {
                run++;
            } else {
                if (run > longestRun) {
                    longestRun = run;
                }
                run = 1;
            }
            row--;
            previousFirst = first;
            previousSecond = second;
        }
        if (run > longestRun) {
            longestRun = run;
        }
        return table;
    }
    private int FindThresholdIndex(int value) {
        int low = 1;
        int high = thresholds.Length - 1;
        while (low <= high) {
            // With thresholds [-1,3,7,10,10] and value 5, middle 2 gives the range (3,7], which
            // contains 5, so 2 is returned.
            int middle = (low + high) / 2;
            int lower = thresholds[middle - 1];
            int upper = thresholds[middle];
            if (value > lower && value <= upper) {
                return middle;
            }
            if (value > upper) {
                low = middle + 1;
            } else {
                high = middle - 1;
            }
        }
        // This is reached only when value is -1 or lower, or greater than every threshold.
        throw new ApplicationFailureException(ResourceText.bxq(7270));
    }
    private void InitializeThresholds() {
        // The -1 sentinel lets a match at second position 0 start a chain of length 1.
        thresholds[0] = -1;
        for (int index = 1; index <= maxLength; index++) {
            thresholds[index] = secondLength;
        }
    }
    private sealed class ChainNode {
        public int offset;
        public int targetOffset;
        public ChainIndex.ChainNode previous;
        public ChainNode(int offset, int targetOffset, ChainIndex.ChainNode previous) {
            this.offset = offset;
            this.targetOffset = targetOffset;
            this.previous = previous;
        }
    }
}
