/// <summary>
/// Returns the indices of a longest strictly increasing subsequence of a list of ints.
/// ComputeNextGreaterIndices creates fresh lists and passes them to FillNextGreater; callers can
/// use that method directly to reuse their own result and predecessor lists. During the scan,
/// result holds, for each length, the index of the smallest tail value seen so far; afterwards it
/// is rewritten backward by following the predecessor links.
/// </summary>
internal class NextGreater {
    private NextGreater() {
    }
    public static System.Collections.Generic.List<int> ComputeNextGreaterIndices(System.Collections.Generic.List<int> values) {
        System.Collections.Generic.List<int> result = new System.Collections.Generic.List<int>(values.Count);
        System.Collections.Generic.List<int> predecessors = new System.Collections.Generic.List<int>(values.Count);
        FillNextGreater(values, result, predecessors);
        return result;
    }
    public static void FillNextGreater(System.Collections.Generic.List<int> values, System.Collections.Generic.List<int> result, System.Collections.Generic.List<int> predecessors) {
        result.Clear();
        if (values.Count < 1) {
            return;
        }
        int count = values.Count;
        predecessors.Clear();
        for (int index = 0; index < count; index++) {
            predecessors.Add(0);
        }
        result.Add(0);
        for (int current = 1; current < count; current++) {
            // A value larger than the current longest tail extends the longest subsequence by one.
            if (values[result[result.Count - 1]] < values[current]) {
                predecessors[current] = result[result.Count - 1];
                result.Add(current);
                continue;
            }
            int low = 0;
            int high = result.Count - 1;
            // The binary search finds the first tail whose value is not below the current value.
            while (low < high) {
                int middle = (low + high) / 2;
                if (values[result[middle]] < values[current]) {
                    low = middle + 1;
                } else {
                    high = middle;
                }
            }
            // Equal values leave result unchanged, so the subsequence stays strictly increasing.
            if (values[current] < values[result[low]]) {
                if (low > 0) {
                    predecessors[current] = result[low - 1];
                }
                result[low] = current;
            }
        }
        // For values [3,1,4,1,5], the tails end as [1,2,4], and backtracking through predecessors
        // 4→2→1 yields indices [1,2,4].
        int position = result.Count;
        int link = result[result.Count - 1];
        while (position-- > 0) {
            result[position] = link;
            link = predecessors[link];
        }
    }
}
