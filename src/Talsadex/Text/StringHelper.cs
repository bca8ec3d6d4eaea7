/*
 * Declares the options and sort direction for natural string comparison. The option bits match the
 * global NaturalComparerOptions: number formats in bits 0–4 and ignore flags in bits 16–20.
 */
using System;

namespace Talsadex.Text
{
    /// <summary>
    /// NumberAll = 31 and IgnoreAll = 31 × 65536 = 2031616. Default works out to 31 + 65536 +
    /// 131072 + 262144 + 524288 = 983071, which leaves IgnoreKana off.
    /// </summary>
    [Flags]
    public enum NaturalComparerOptions
    {
        /// <summary>アラビア数字の解析を行えるようにする。</summary>
        Number = 1,
        /// <summary>大文字アルファベットローマ数字の解析を行えるようにする。</summary>
        RomanNumber = 2,
        /// <summary>日本語文中に使われる大文字アルファベットローマ数字の解析を行えるようにする。</summary>
        JpRomanNumber = 4,
        /// <summary>丸囲み数字の解析を行えるようにする。</summary>
        CircleNumber = 8,
        /// <summary>漢数字の解析を行えるようにする。</summary>
        KanjiNumber = 16,
        /// <summary>すべての形式の数字の解析を行えるようにする。</summary>
        NumberAll = 31,
        /// <summary>半角スペースの区切りを無視する。</summary>
        IgnoreSpace = 65536,
        /// <summary>数字を無視する。</summary>
        IgnoreNumber = 131072,
        /// <summary>全角文字と半角文字の違いを無視する。</summary>
        IgnoreWide = 262144,
        /// <summary>大文字小文字の違いを無視する。</summary>
        IgnoreCase = 524288,
        /// <summary>かな文字の違いを無視する。</summary>
        IgnoreKana = 1048576,
        /// <summary>Space, Number, Wide, Case, Kanaを無視する。</summary>
        IgnoreAll = 2031616,
        /// <summary>NumberAllとIgnoreSpace, IgnoreNumber, IgnoreWide, IgnoreCaseを有効にする。</summary>
        Default = NumberAll | IgnoreSpace | IgnoreNumber | IgnoreWide | IgnoreCase,
    }
    /// <summary>
    /// None is 0, so a default-initialized NaturalSortOrder is None rather than Ascending.
    /// </summary>
    public enum NaturalSortOrder
    {
        /// <summary>未定義。</summary>
        None,
        /// <summary>小さい順（「あ、い、う...」や「ア、イ、ウ...」のように）。</summary>
        Ascending,
        /// <summary>大きい順（「あ、い、う...」や「ア、イ、ウ...」の逆順のように）。</summary>
        Descending,
    }
}
