/*
 * Compares strings in natural order. Each string is first normalized according to the option
 * flags. The two strings are then walked side by side: runs of digits compare as whole numbers,
 * and every other character compares by its UTF-16 code.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Talsadex.Text
{
    /// <summary>
    /// 自然順で文字列を比較する（数字の並びは数値として比較する）。
    /// </summary>
    public class NaturalComparer : IComparer<string>
    {
        private readonly NaturalComparerOptions options;

        public NaturalComparer()
        {
            options = NaturalComparerOptions.Default;
        }

        public int Compare(string x, string y)
        {
            // Null is read as empty, so it equals "" and sorts before any non-empty string.
            string a = Normalize(x ?? "");
            string b = Normalize(y ?? "");
            int i = 0, j = 0;
            while (i < a.Length && j < b.Length)
            {
                if ((options & NaturalComparerOptions.Number) != 0 && char.IsDigit(a[i]) && char.IsDigit(b[j]))
                {
                    int si = i, sj = j;
                    while (i < a.Length && char.IsDigit(a[i])) i++;
                    while (j < b.Length && char.IsDigit(b[j])) j++;
                    // Leading zeros are dropped, so "a01" equals "a1" and "0" equals "00" (an
                    // all-zero run trims to empty). "file9" sorts before "file10" because "9" is
                    // shorter than "10".
                    string na = a.Substring(si, i - si).TrimStart('0');
                    string nb = b.Substring(sj, j - sj).TrimStart('0');
                    // 桁数が多いほうが大きい。同じ桁数なら文字順
                    int c = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
                    if (c != 0) return c;
                    continue;
                }
                if (a[i] != b[j]) return a[i].CompareTo(b[j]);
                i++;
                j++;
            }
            // When one string runs out, the one with fewer characters left is smaller: "ab"
            // against "abc" leaves 0 against 1, giving -1.
            return (a.Length - i).CompareTo(b.Length - j);
        }

        private string Normalize(string s)
        {
            // Width folding runs before space removal, so full-width spaces become plain spaces
            // and are then removed too.
            if ((options & NaturalComparerOptions.IgnoreWide) != 0) s = s.Normalize(NormalizationForm.FormKC);
            if ((options & NaturalComparerOptions.IgnoreSpace) != 0) s = s.Replace(" ", "");
            if ((options & NaturalComparerOptions.IgnoreCase) != 0) s = s.ToUpperInvariant();
            return s;
        }
    }
}
