/*
 * Declares language ids, sentence-role categories and a flag set of natural-ordering options.
 * Number-format flags use bits 0–4 and ignore flags use bits 16–20.
 */
using System;
using System.Runtime.CompilerServices;
using static ModelCommons;

public enum LanguageIds
{
    Japanese = 1,
    English = 2,
}
public enum SuperQuickLanguageIds
{
    Japanese = 1,
    English = 2,
}


public enum SvoTypes
{
    Subject,     //主語に当たる単語
    Object,      //目的語や補語に当たる単語
    Verb,        //動詞に当たる単語
    Complement,  //目的語や補語に当たる単語
}
[Flags]
public enum NaturalComparerOptions
{
    Number = 1 << 0,
    RomanNumber = 1 << 1,
    JpRomanNumber = 1 << 2,
    CircleNumber = 1 << 3,
    KanjiNumber = 1 << 4,
    /// <summary>
    /// NumberAll is 0b11111 = 31, the union of the five number-format flags above it.
    /// </summary>
    NumberAll = 0b11111,
    IgnoreSpace = 1 << 16,
    IgnoreNumber = 1 << 17,
    IgnoreWide = 1 << 18,
    IgnoreCase = 1 << 19,
    IgnoreKana = 1 << 20,
    /// <summary>
    /// Shifts the same five bits up to 16–20, so IgnoreAll covers IgnoreSpace through IgnoreKana;
    /// Default below leaves IgnoreKana out.
    /// </summary>
    IgnoreAll = 0b11111 << 16,
    Default = NumberAll | IgnoreSpace | IgnoreNumber | IgnoreWide | IgnoreCase
}
