/*
 * Defines the enums shared by the sentence model, plus extension methods that give a category a
 * display label and step categories and sentence patterns in a cycle. ToIndex and Next both use
 * the array from Enum.GetValues, which is ordered by value, so stepping past the last value wraps
 * to the first.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// モデル共有データ
/// </summary>
public class ModelCommons
{
    /// <summary>
    /// Values start at 1, so default(Categories) is 0 and matches no declared member.
    /// </summary>
    public enum Categories
    {
        C1 = 1,
        C2 = 2,
        C3 = 3,
        C4 = 4,
        C5 = 5,
        C6 = 6,
        C7 = 7,
    }
    public enum SentencePatterns   // 文型インデックス
    {
        None = 0,
        SVO = 1,
        SVC = 2,
        SVP = 3,
    }
    public enum SubjectPersonTypes // 主語の人称
    {
        None = 0,
        _1stPerson = 1, // 1人称
        _3rdPersonSingler = 2, // 単数の3人称
        wordMultiple = 3, // その他
    }
    public enum WordTypes    // 単語タイプ
    {
        Unknown = 0,
        Adjective, // 形容詞
    }
    /// <summary>
    /// Members are powers of two so they can be combined; AfterBe | BeforeJpPhrase is 3.
    /// </summary>
    [FlagsAttribute]
    public enum ComplementFlags
    {
        None = 0,
        AfterBe = 1,     // 補語の先頭に "is " をつける
        BeforeJpPhrase = 1 << 1,     // 日本語翻訳の前のスペースを消す
    }
}

public static class CategoriesExtend
{
    public static string ToShowString(this ModelCommons.Categories category)
    {
        // The map is rebuilt on every call; a value cast from an int outside 1–7 returns "???".
        var dic = new Dictionary<ModelCommons.Categories, string>();
        dic.Add(ModelCommons.Categories.C1, "C-1");
        dic.Add(ModelCommons.Categories.C2, "C-2");
        dic.Add(ModelCommons.Categories.C3, "C-3");
        dic.Add(ModelCommons.Categories.C4, "C-4");
        dic.Add(ModelCommons.Categories.C5, "C-5");
        dic.Add(ModelCommons.Categories.C6, "C-6");
        dic.Add(ModelCommons.Categories.C7, "C-7");

        if (!dic.ContainsKey(category))
        {
            return "???";
        }

        return dic[category];
    }

    public static int ToIndex(this ModelCommons.Categories category)
    {
        // C1 maps to 0 and C7 to 6; -1 is returned only for a value that is not declared.
        var array = (ModelCommons.Categories[])Enum.GetValues(typeof(ModelCommons.Categories));

        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == category)
            {
                return i;
            }
        }
        return -1;
    }

    public static ModelCommons.Categories Next(this ModelCommons.Categories category)
    {
        var array = (ModelCommons.Categories[])Enum.GetValues(typeof(ModelCommons.Categories));

        // For C7, (6 + 1) % 7 = 0, so Next returns C1; an undeclared value gives (-1 + 1) % 7 = 0,
        // which also yields C1.
        var nextIndex = (category.ToIndex() + 1) % array.Length;

        return array[nextIndex];
    }
}

public static class SentencePatternsExtend
{
    public static int ToIndex(this ModelCommons.SentencePatterns sentencePattern)
    {
        var array = (ModelCommons.SentencePatterns[])Enum.GetValues(typeof(ModelCommons.SentencePatterns));

        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == sentencePattern)
            {
                return i;
            }
        }
        return -1;
    }
    public static ModelCommons.SentencePatterns Next(this ModelCommons.SentencePatterns sentencePattern)
    {
        var array = (ModelCommons.SentencePatterns[])Enum.GetValues(typeof(ModelCommons.SentencePatterns));

        // None is part of the cycle: from SVP, (3 + 1) % 4 = 0, so Next returns None and the
        // following call returns SVO.
        var nextIndex = (sentencePattern.ToIndex() + 1) % array.Length;

        return array[nextIndex];
    }
}
