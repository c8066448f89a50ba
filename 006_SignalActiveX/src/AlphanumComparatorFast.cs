using System;
using System.Windows.Forms;

namespace ZenronexDLL
{
    /// <summary>
    /// Natural-order comparison of two grid cell values: runs of digits compare by their number,
    /// other runs as text, so "A9" sorts before "A10". The grid reverses the result itself for a
    /// descending sort, so the order is used only to keep empty cells at the bottom either way.
    /// </summary>
    public static class AlphanumComparatorFast
    {
        public static int Compare(SortOrder order, object x, object y)
        {
            string s1 = x == null ? "" : x.ToString(), s2 = y == null ? "" : y.ToString();
            if (s1.Length == 0 || s2.Length == 0)
            {
                int empty = (s1.Length == 0).CompareTo(s2.Length == 0);
                return order == SortOrder.Descending ? -empty : empty;
            }
            return Compare(s1, s2);
        }

        private static int Compare(string s1, string s2)
        {
            int i1 = 0, i2 = 0;
            while (i1 < s1.Length && i2 < s2.Length)
            {
                bool digit1 = char.IsDigit(s1[i1]), digit2 = char.IsDigit(s2[i2]);
                int start1 = i1, start2 = i2;
                while (i1 < s1.Length && char.IsDigit(s1[i1]) == digit1) i1++;
                while (i2 < s2.Length && char.IsDigit(s2[i2]) == digit2) i2++;
                string run1 = s1.Substring(start1, i1 - start1), run2 = s2.Substring(start2, i2 - start2);

                int result;
                if (digit1 && digit2)
                {
                    string n1 = run1.TrimStart('0'), n2 = run2.TrimStart('0');
                    result = n1.Length != n2.Length ? n1.Length.CompareTo(n2.Length) : string.CompareOrdinal(n1, n2);
                }
                else
                {
                    result = string.Compare(run1, run2, StringComparison.OrdinalIgnoreCase);
                }
                if (result != 0) return result;
            }
            return (s1.Length - i1).CompareTo(s2.Length - i2);
        }
    }
}
