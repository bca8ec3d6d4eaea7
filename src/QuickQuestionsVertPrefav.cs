/*
 * Builds the label for one selectable verb or adjective entry in a quiz screen, in English or
 * Japanese, and passes the user's pick back to the app manager. Init reads the current sentence
 * template from the QuickQuestionsAppManager singleton (TextList for verbs, TextList2 for
 * adjectives, both at NowIndex). It combines that template's prefix and suffix fields with the
 * word model's inflected forms, then writes one result into the Text component. The choice is
 * driven by the manager's subjectType, texttype_ and texttype. Init must run before OnClickButton,
 * because the click handler reuses the model and the verb/adjective flag that Init stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button component for one verb or adjective option; its label is filled in by Init and its click
/// selects that word in the shared QuickQuestionsAppManager.
/// </summary>
public class QuickQuestionsVertPrefav : MonoBehaviour
{
    /// <summary>
    /// Label that Init writes into; in English mode it keeps its previous text when subjectType
    /// matches none of the three handled values.
    /// </summary>
    public Text text;
    /// <summary>
    /// Kept only so OnClickButton can hand the same verb back to the manager as NowVerd.
    /// </summary>
    QuickQuestionsVerbModel verbModel;
    /// <summary>
    /// Kept only so OnClickButton can hand the same adjective back to the manager as NowAdjectiv.
    /// </summary>
    QuickQuestionsAdjectivModel adjectivModel;
    /// <summary>
    /// Set to true only on Init's verb path; the adjective path leaves it as it was, which is false
    /// on a fresh component, so OnClickButton then takes the adjective branch.
    /// </summary>
    bool isVerd;

    /// <summary>
    /// Verb mode (isVerds true) dereferences verb and never touches adjectivModel; adjective mode
    /// does the reverse, so the model for the chosen mode must be non-null despite the null
    /// defaults. isEn picks an English or Japanese rendering, and the current template index comes
    /// from the manager's NowIndex.
    /// </summary>
    public void Init(QuickQuestionsVerbModel verb = null, QuickQuestionsAdjectivModel adjectivModel = null,bool isEn = true,bool isVerds = true)
    {
        if (isVerds)
        {
            isVerd = true;

            //intのNowindex番目のモデル
            var textListModel = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList[SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowIndex];
            // The template just read is TextList[NowIndex], looked up without a range check,
            // unlike the adjective path further down, which falls back to element 0.
            verbModel = verb;

            // English mode builds three candidate strings, one per subject kind, in an EnObject
            // and shows one of them at the end.
            if (isEn)
            {
                //englishのモード
                EnObject enObject = new EnObject();
                // These template prefixes are different for each subject kind, so every case below
                // produces three strings from the same verb form.
                var before1st = textListModel.BeforeEn_1stPerson;
                var before3rd = textListModel.BeforeEn_3rdPersonSingler;
                var beforeMulti = textListModel.BeforeEn_wordMultiple;
                var btex = "";
                var aftertex = textListModel.AfterEn;

                bool useafter = true;//afterが利用可能か
                bool Progressive = true;//強制Progressiveformの含む書き方かどうか

                // VType picks the verb form: 0 base, 1 person-inflected present, 2 past, 3
                // progressive with per-verb exceptions, 4 past participle; any other value leaves
                // all three EnObject strings unset.
                switch (textListModel.VType)
                {
                    case 0: //現在基本

                        // Every join puts a space between prefix and verb and then replaces each
                        // double space with one, e.g. "will " + " " + "go" gives "will  go" and
                        // then "will go"; an empty prefix still leaves one leading space (" go").
                        enObject._1stPerson = (before1st + " " + verbModel._1stPerson).Replace("  ", " ");
                        // Case 0 uses the verb's _1stPerson form for the third-person and plural
                        // strings too, so only the prefixes differ between the three.
                        enObject._3rdPersonSingler = (before3rd + " " + verbModel._1stPerson).Replace("  ", " ");
                        enObject.wordMultiple = (beforeMulti + " " + verbModel._1stPerson).Replace("  ", " ");

                        break;

                    case 1: //現在過去変化

                        // Unlike case 0, each subject kind gets its own verb form here.
                        enObject._1stPerson = (before1st + " " + verbModel._1stPerson).Replace("  ", " ");
                        enObject._3rdPersonSingler = (before3rd + " " + verbModel._3rdPersonSingler).Replace("  ", " ");
                        enObject.wordMultiple = (beforeMulti + " " + verbModel.wordMultiple).Replace("  ", " ");

                        break;
                    case 2: //過去系

                        // The past form is the same for all three subject kinds; only the prefix
                        // varies.
                        enObject._1stPerson = (before1st + " " + verbModel.past).Replace("  ", " ");
                        enObject._3rdPersonSingler = (before3rd + " " + verbModel.past).Replace("  ", " ");
                        enObject.wordMultiple = (beforeMulti + " " + verbModel.past).Replace("  ", " ");

                        break;
                    // Most verbs take prefix + ProgressiveForm; the verbs matched below by their
                    // _1stPerson text are either rebuilt by hand or fall back to their bare forms
                    // with Progressive cleared, which stops AfterEn from being appended later.
                    case 3: //現在進行

                        //factorureformで別の書き方をする動詞があるため対応
                        if (verbModel._1stPerson == "keep")
                        {
                            // "keep" only gets an -ing form after one of the four
                            // perfect-continuous prefixes; with any other prefix the prefix is
                            // dropped and the bare forms are shown.
                            if (before1st == "have been" || before1st == "have not been" || before1st == "had been" || before1st == "had not been")
                            {
                                enObject._1stPerson = (before1st + " keeping").Replace("  ", " ");
                                enObject._3rdPersonSingler = (before3rd + " keeping").Replace("  ", " ");
                                enObject.wordMultiple = (beforeMulti + " keeping").Replace("  ", " ");
                            }
                            else
                            {
                                enObject._1stPerson = verbModel._1stPerson;
                                enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                                enObject.wordMultiple = verbModel.wordMultiple;
                                Progressive = false;
                            }

                        }
                        else if (verbModel._1stPerson == "know")
                        {
                            // "know" with the exact prefix "have been" is replaced by fixed
                            // perfect wording, and useafter is cleared so AfterEn is not appended;
                            // the Replace calls on these literals change nothing.
                            if (before1st == "have been")
                            {
                                enObject._1stPerson = "have known".Replace("  ", " ");
                                enObject._3rdPersonSingler = "has known".Replace("  ", " ");
                                enObject.wordMultiple = "have known".Replace("  ", " ");
                                useafter = false;
                            }
                            else
                            {
                                enObject._1stPerson = verbModel._1stPerson;
                                enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                                enObject.wordMultiple = verbModel.wordMultiple;
                                Progressive = false;
                            }
                        }
                        else if (verbModel._1stPerson == "have")
                        {
                            // Same rule as "keep", but the literal ends in a space, so "have been"
                            // + " having " yields "have been having " with a trailing space.
                            if (before1st == "have been" || before1st == "have not been" || before1st == "had been" || before1st == "had not been")
                            {
                                enObject._1stPerson = (before1st + " having ").Replace("  ", " ");
                                enObject._3rdPersonSingler = (before3rd + " having ").Replace("  ", " ");
                                enObject.wordMultiple = (beforeMulti + " having ").Replace("  ", " ");
                            }
                            else
                            {
                                enObject._1stPerson = verbModel._1stPerson;
                                enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                                enObject.wordMultiple = verbModel.wordMultiple;
                                Progressive = false;
                            }
                        }
                        else if (verbModel._1stPerson == "remember")
                        {
                            // Same perfect-continuous check as "keep" and "have", using the
                            // literal " remembering " with a trailing space.
                            if (before1st == "have been" || before1st == "have not been" || before1st == "had been" || before1st == "had not been")
                            {
                                enObject._1stPerson = (before1st + " remembering ").Replace("  ", " ");
                                enObject._3rdPersonSingler = (before3rd + " remembering ").Replace("  ", " ");
                                enObject.wordMultiple = (beforeMulti + " remembering ").Replace("  ", " ");
                            }
                            else
                            {
                                enObject._1stPerson = verbModel._1stPerson;
                                enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                                enObject.wordMultiple = verbModel.wordMultiple;
                                Progressive = false;
                            }
                        }
                        else if (verbModel._1stPerson == "like")
                        {
                            // Like "know": only the exact prefix "have been" gives fixed "always
                            // liked" wording with AfterEn suppressed; other prefixes show the bare
                            // forms.
                            if (before1st == "have been")
                            {
                                enObject._1stPerson = "have always liked".Replace("  ", " ");
                                enObject._3rdPersonSingler = "has always liked".Replace("  ", " ");
                                enObject.wordMultiple = "have always liked".Replace("  ", " ");
                                useafter = false;
                            }
                            else
                            {
                                enObject._1stPerson = verbModel._1stPerson;
                                enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                                enObject.wordMultiple = verbModel.wordMultiple;
                                Progressive = false;
                            }
                        }
                        else if (verbModel._1stPerson == "succeed")
                        {
                            // "succeed", "fail" and "go on" never take the progressive template;
                            // they always show bare forms with the prefix dropped and AfterEn
                            // suppressed.
                            enObject._1stPerson = verbModel._1stPerson;
                            enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                            enObject.wordMultiple = verbModel.wordMultiple;
                            Progressive = false;
                        }
                        else if (verbModel._1stPerson == "fail")
                        {
                            enObject._1stPerson = verbModel._1stPerson;
                            enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                            enObject.wordMultiple = verbModel.wordMultiple;
                            Progressive = false;
                        }
                        else if (verbModel._1stPerson == "go on")
                        {
                            enObject._1stPerson = verbModel._1stPerson;
                            enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                            enObject.wordMultiple = verbModel.wordMultiple;
                            Progressive = false;
                        }
                        else
                        {
                            // Default progressive path, e.g. prefix "am" + ProgressiveForm
                            // "running" gives "am running".
                            enObject._1stPerson = (before1st + " " + verbModel.ProgressiveForm).Replace("  ", " ");
                            enObject._3rdPersonSingler = (before3rd + " " + verbModel.ProgressiveForm).Replace("  ", " ");
                            enObject.wordMultiple = (beforeMulti + " " + verbModel.ProgressiveForm).Replace("  ", " ");
                        }                                                                      

                        break;
                    case 4: //過去分詞

                        // For the past-participle template whose BeforeJp is one of these two
                        // exact values, a verb whose participle is "gone" is rendered as prefix +
                        // "been"; the inner break leaves the switch before the general assignment
                        // below.
                        if(textListModel.BeforeJp == "前{まえ}に" || textListModel.BeforeJp == "その前{まえ}に")
                        {
                            if(verbModel.PastParticiple == "gone")
                            {
                                //have beenで受け取る必要がある
                                enObject._1stPerson = (before1st + " been").Replace("  ", " ");
                                enObject._3rdPersonSingler = (before3rd + " been").Replace("  ", " ");
                                enObject.wordMultiple = (beforeMulti + " been").Replace("  ", " ");
                                break;
                            }
                        }

                        // Reached for every other verb or BeforeJp value: prefix + PastParticiple.
                        enObject._1stPerson = (before1st + " " + verbModel.PastParticiple).Replace("  ", " ");
                        enObject._3rdPersonSingler = (before3rd + " " + verbModel.PastParticiple).Replace("  ", " ");
                        enObject.wordMultiple = (beforeMulti + " " + verbModel.PastParticiple).Replace("  ", " ");

                        break;

                    default:
                        break;
                }

                // The suffix is added only when no progressive exception cleared Progressive or
                // useafter. With AfterEn "every day", "am running" becomes "am running every day";
                // with an empty AfterEn nothing is added.
                if (Progressive && useafter)
                {
                    if (btex != "" || aftertex != "")
                    {
                        if (btex != "" && aftertex == "")
                        {
                            enObject._1stPerson += " " + btex;
                            enObject._3rdPersonSingler += " " + btex;
                            enObject.wordMultiple += " " + btex;
                        }
                        else if (btex == "" && aftertex != "")
                        {
                            enObject._1stPerson += " " + aftertex;
                            enObject._3rdPersonSingler += " " + aftertex;
                            enObject.wordMultiple += " " + aftertex;
                        }
                        else
                        {
                            enObject._1stPerson += " " + btex + " " + aftertex;
                            enObject._3rdPersonSingler += " " + btex + " " + aftertex;
                            enObject.wordMultiple += " " + btex + " " + aftertex;
                        }
                            
                    }
                }
                if(!useafter && btex != "")
                {
                    enObject._1stPerson += " " + btex;
                    enObject._3rdPersonSingler += " " + btex;
                    enObject.wordMultiple += " " + btex;
                }
                // For JpType P-13 to P-18, an empty matching Tyoe_N field on the template
                // overrides everything built so far with the verb's bare forms, dropping both
                // prefix and AfterEn; a non-empty field keeps the built sentence.
                switch (verbModel.JpType)
                {
                    case "P-13":
                        if (textListModel.Tyoe_13 != "")
                        {
                            break;
                        }
                        else
                        {
                            enObject._1stPerson = verbModel._1stPerson;
                            enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                            enObject.wordMultiple = verbModel.wordMultiple;
                            break;
                        }
                        
                    case "P-14":
                        if (textListModel.Tyoe_14 != "")
                        {
                            break;
                        }
                        else
                        {
                            enObject._1stPerson = verbModel._1stPerson;
                            enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                            enObject.wordMultiple = verbModel.wordMultiple;
                            break;
                        }
                        
                    case "P-15":
                        if (textListModel.Tyoe_15 != "")
                        {
                            break;
                        }
                        else
                        {
                            enObject._1stPerson = verbModel._1stPerson;
                            enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                            enObject.wordMultiple = verbModel.wordMultiple;
                            break;
                        }
                        
                    case "P-16":
                        if (textListModel.Tyoe_16 != "")
                        {
                            break;
                        }
                        else
                        {
                            enObject._1stPerson = verbModel._1stPerson;
                            enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                            enObject.wordMultiple = verbModel.wordMultiple;
                            break;
                        }
                        
                    case "P-17":
                        if (textListModel.Tyoe_17 != "")
                        {
                            break;
                        }
                        else
                        {
                            enObject._1stPerson = verbModel._1stPerson;
                            enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                            enObject.wordMultiple = verbModel.wordMultiple;
                            break;
                        }
                        
                    case "P-18":
                        // Same rule as P-13 to P-17, written with the test inverted.
                        if (textListModel.Tyoe_18 == "")
                        {
                            enObject._1stPerson = verbModel._1stPerson;
                            enObject._3rdPersonSingler = verbModel._3rdPersonSingler;
                            enObject.wordMultiple = verbModel.wordMultiple;
                        }
                        break;
                    default:
                        break;
                }
                
                // Only one of the three built strings is shown, chosen by the manager's current
                // subject kind.
                switch (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.subjectType)
                {
                    case Common.SUBJECTTYPE.FARSTPARSON:
                        text.text = enObject._1stPerson;
                        break;
                    case Common.SUBJECTTYPE.THIRDPARSON:
                        text.text = enObject._3rdPersonSingler;
                        break;
                    case Common.SUBJECTTYPE.EORDMULTIPLE:
                        text.text = enObject.wordMultiple;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                //japanのモード
                string jp = textListModel.BeforeJp;
                // jp collects the plain ending and kv the _Keigo ending; both start from the same
                // template prefix plus the verb's JpText.
                string kv = textListModel.BeforeJp;
                jp += verbModel.JpText;
                kv += verbModel.JpText;

                // JpType names which ending column of the template to append; an unknown JpType
                // leaves just BeforeJp + JpText.
                switch (verbModel.JpType)
                {
                    case "P-1":
                        jp += textListModel.Tyoe_1;
                        kv += textListModel.Tyoe_1_Keigo;
                        break;
                    case "P-2":
                        jp += textListModel.Tyoe_2;
                        kv += textListModel.Tyoe_2_Keigo;
                        break;
                    case "P-3":
                        jp += textListModel.Tyoe_3;
                        kv += textListModel.Tyoe_3_Keigo;
                        break;
                    case "P-4":
                        jp += textListModel.Tyoe_4;
                        kv += textListModel.Tyoe_4_Keigo;
                        break;
                    case "P-5":
                        jp += textListModel.Tyoe_5;
                        kv += textListModel.Tyoe_5_Keigo;
                        break;
                    case "P-6":
                        jp += textListModel.Tyoe_6;
                        kv += textListModel.Tyoe_6_Keigo;
                        break;
                    case "P-7":
                        jp += textListModel.Tyoe_7;
                        kv += textListModel.Tyoe_7_Keigo;
                        break;
                    case "P-8":
                        jp += textListModel.Tyoe_8;
                        kv += textListModel.Tyoe_8_Keigo;
                        break;
                    case "P-9":
                        jp += textListModel.Tyoe_9;
                        kv += textListModel.Tyoe_9_Keigo;
                        break;
                    case "P-10":
                        jp += textListModel.Tyoe_10;
                        kv += textListModel.Tyoe_10_Keigo;
                        break;
                    case "P-11":
                        jp += textListModel.Tyoe_11;
                        kv += textListModel.Tyoe_11_Keigo;
                        break;
                    case "P-12":
                        jp += textListModel.Tyoe_12;
                        kv += textListModel.Tyoe_12_Keigo;
                        break;
                    case "P-13":
                        // P-13 to P-18 replace the whole sentence, BeforeJp included, with the
                        // verb's JpFurigana when the template's plain Tyoe_N is empty, and the
                        // same value is used for both jp and kv; P-1 to P-12 never do this.
                        if (textListModel.Tyoe_13 == "")
                        {
                            jp = verbModel.JpFurigana;
                            kv = verbModel.JpFurigana;
                            break;
                        }
                        jp += textListModel.Tyoe_13;
                        kv += textListModel.Tyoe_13_Keigo;
                        break;

                    case "P-14":
                        if (textListModel.Tyoe_14 == "")
                        {
                            jp = verbModel.JpFurigana;
                            kv = verbModel.JpFurigana;
                            break;
                        }
                        jp += textListModel.Tyoe_14;
                        kv += textListModel.Tyoe_14_Keigo;
                        break;

                    case "P-15":
                        if (textListModel.Tyoe_15 == "")
                        {
                            jp = verbModel.JpFurigana;
                            kv = verbModel.JpFurigana;
                            break;
                        }
                        jp += textListModel.Tyoe_15;
                        kv += textListModel.Tyoe_15_Keigo;
                        break;

                    case "P-16":
                        if (textListModel.Tyoe_16 == "")
                        {
                            jp = verbModel.JpFurigana;
                            kv = verbModel.JpFurigana;
                            break;
                        }
                        jp += textListModel.Tyoe_16;
                        kv += textListModel.Tyoe_16_Keigo;
                        break;

                    case "P-17":
                        if (textListModel.Tyoe_17 == "")
                        {
                            jp = verbModel.JpFurigana;
                            kv = verbModel.JpFurigana;
                            break;
                        }
                        jp += textListModel.Tyoe_17;
                        kv += textListModel.Tyoe_17_Keigo;
                        break;

                    case "P-18":
                        if (textListModel.Tyoe_18 == "")
                        {
                            jp = verbModel.JpFurigana;
                            kv = verbModel.JpFurigana;
                            break;
                        }
                        jp += textListModel.Tyoe_18;
                        kv += textListModel.Tyoe_18_Keigo;
                        break;
                    default:
                        break;


                }

                // This mirrors the English "know"/"like" exceptions: with the progressive
                // template, these two verbs get fixed Japanese wording chosen by whether
                // BeforeEn_1stPerson is exactly "have been", and it overwrites whatever the JpType
                // switch built.
                if (textListModel.VType == 3)//現在進行
                {
                    var btext = textListModel.BeforeEn_1stPerson;
                    if (verbModel._1stPerson == "know")
                    {
                        if (btext == "have been")
                        {
                            jp = "知{し}っている";
                            kv = "知{し}っています";
                        }
                        else
                        {
                            jp = "知{し}る";
                            kv = "知{し}ります";
                        }
                    }
                    if (verbModel._1stPerson == "like")
                    {
                        if (btext == "have been")
                        {
                            jp = "いつも気{き}に入{い}っている";
                            kv = "いつも気{き}に入{い}っています";
                        }
                        else
                        {
                            jp = "気{き}に入{い}る";
                            kv = "気{き}に入{い}ります";
                        }
                    }
                }

                // The HYOUZYUN setting shows the plain jp text and any other setting shows the kv
                // text; both go through Common.ExtractText with the manager's texttype.
                if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype_ == QuickQuestionsCommon.TEXTTYPE.HYOUZYUN)
                {
                    // With the first template (NowIndex 0), the plain setting shows only the
                    // verb's JpFurigana, without the template text; the kv branch below has no
                    // such special case.
                    if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowIndex == 0)
                    {
                        text.text = Common.ExtractText(verbModel.JpFurigana, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype);
                    }
                    else
                    {
                        text.text = Common.ExtractText(jp, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype);
                    }

                }
                else
                {
                    text.text = Common.ExtractText(kv, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype);
                }
            }
        }
        else
        {

            //形容詞の処理
            this.adjectivModel = adjectivModel;
            // Adjectives use TextList2, whose templates have their own Type numbering and fields.
            QuickQuestionsTextModel2 textModel2;
            // A NowIndex past the end of TextList2 falls back to element 0, so TextList2 may be
            // shorter than TextList; an empty TextList2 has no element 0, so the indexer throws,
            // and a negative NowIndex is not caught by this test.
            if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowIndex >= SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList2.Count)
            {
                textModel2 = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList2[0];
            }
            else
            {
                textModel2 = SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.TextList2[SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowIndex];
            }
            if (isEn)
            {
                EnObject enObject = new EnObject();
                var before1st = textModel2.BeforeEn_1stPerson;
                var before3rd = textModel2.BeforeEn_3rdPersonSingler;
                var beforeMulti = textModel2.BeforeEn_wordMultiple;
                var aftertex = textModel2.AfterEn;
                // Set only when a case falls back to the bare adjective; only then is AfterEn
                // appended after the switch.
                bool appendAfterText = false;
                // Type 0 gives prefix + genkei; types 1 to 4 insert a linking form between prefix
                // and genkei; type 5 mixes both; any other value leaves the EnObject strings
                // unset.
                switch (textModel2.Type)
                {
                    case 0: //現在基本

                        enObject._1stPerson = (before1st + " " + adjectivModel.genkei).Replace("  ", " ");
                        enObject._3rdPersonSingler = (before3rd + " " + adjectivModel.genkei).Replace("  ", " ");
                        enObject.wordMultiple = (beforeMulti + " " + adjectivModel.genkei).Replace("  ", " ");

                        break;
                    case 1: //現在過去変化

                        // If any of the three person forms is empty, all three subject strings
                        // become the bare genkei and the prefix is dropped. For example, with
                        // genkei "happy" and AfterEn "today", the label reads "happy today".
                        if (adjectivModel._1stPerson == "" || adjectivModel._3rdPersonSingler == "" || adjectivModel.wordMultiple == "")
                        {
                            enObject._1stPerson = adjectivModel.genkei;
                            enObject._3rdPersonSingler = adjectivModel.genkei;
                            enObject.wordMultiple = adjectivModel.genkei;
                            appendAfterText = true;
                        }
                        else
                        {
                            // Each subject kind gets its own linking form, e.g. prefix "" + "am" +
                            // "happy" gives " am happy" (the leading space stays).
                            enObject._1stPerson = (before1st + " " + adjectivModel._1stPerson + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject._3rdPersonSingler = (before3rd + " " + adjectivModel._3rdPersonSingler + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject.wordMultiple = (beforeMulti + " " + adjectivModel.wordMultiple + " " + adjectivModel.genkei).Replace("  ", " ");
                        }


                        break;
                    case 2: //過去系

                        // Only past_3rdPersonSingler and past_wordMultiple are checked, because
                        // the first-person string below also uses past_3rdPersonSingler.
                        if (adjectivModel.past_3rdPersonSingler == "" || adjectivModel.past_wordMultiple == "")
                        {
                            enObject._1stPerson = adjectivModel.genkei;
                            enObject._3rdPersonSingler = adjectivModel.genkei;
                            enObject.wordMultiple = adjectivModel.genkei;
                            appendAfterText = true;
                        }
                        else
                        {
                            enObject._1stPerson = (before1st + " " + adjectivModel.past_3rdPersonSingler + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject._3rdPersonSingler = (before3rd + " " + adjectivModel.past_3rdPersonSingler + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject.wordMultiple = (beforeMulti + " " + adjectivModel.past_wordMultiple + " " + adjectivModel.genkei).Replace("  ", " ");

                        }
                        break;
                    case 3: //現在進行

                        // One ProgressiveForm is shared by all three subject kinds; if it is
                        // empty, the bare genkei plus AfterEn is used instead.
                        if (adjectivModel.ProgressiveForm == "")
                        {
                            enObject._1stPerson = adjectivModel.genkei;
                            enObject._3rdPersonSingler = adjectivModel.genkei;
                            enObject.wordMultiple = adjectivModel.genkei;
                            appendAfterText = true;
                        }
                        else
                        {
                            enObject._1stPerson = (before1st + " " + adjectivModel.ProgressiveForm + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject._3rdPersonSingler = (before3rd + " " + adjectivModel.ProgressiveForm + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject.wordMultiple = (beforeMulti + " " + adjectivModel.ProgressiveForm + " " + adjectivModel.genkei).Replace("  ", " ");
                        }                           

                        break;
                    case 4: //過去分詞

                        // Same fallback rule as the progressive case, keyed on PastParticiple.
                        if (adjectivModel.PastParticiple == "")
                        {
                            enObject._1stPerson = adjectivModel.genkei;
                            enObject._3rdPersonSingler = adjectivModel.genkei;
                            enObject.wordMultiple = adjectivModel.genkei;
                            appendAfterText = true;
                        }
                        else
                        {
                            enObject._1stPerson = (before1st + " " + adjectivModel.PastParticiple + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject._3rdPersonSingler = (before3rd + " " + adjectivModel.PastParticiple + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject.wordMultiple = (beforeMulti + " " + adjectivModel.PastParticiple + " " + adjectivModel.genkei).Replace("  ", " ");

                        }
                        break;
                    // Type 5 uses the _1stPerson linking form for all three subject kinds when
                    // every person form is present.
                    case 5:

                        if (adjectivModel._1stPerson == "" || adjectivModel._3rdPersonSingler == "" || adjectivModel.wordMultiple == "")
                        {
                            // When a person form is missing, the exact prefixes "do not" and "did
                            // not" give the bare adjective plus AfterEn; any other prefix is kept
                            // and joined with a literal "be", e.g. "will" + " be " + "happy" gives
                            // "will be happy".
                            if(before1st == "do not" || before1st == "did not")
                            {
                                enObject._1stPerson = adjectivModel.genkei;
                                enObject._3rdPersonSingler = adjectivModel.genkei;
                                enObject.wordMultiple = adjectivModel.genkei;
                                appendAfterText = true;
                            }
                            else
                            {
                                enObject._1stPerson = (before1st + " be " + adjectivModel.genkei).Replace("  ", " ");
                                enObject._3rdPersonSingler = (before3rd + " be " + adjectivModel.genkei).Replace("  ", " ");
                                enObject.wordMultiple = (beforeMulti + " be " + adjectivModel.genkei).Replace("  ", " ");
                            }
                            
                        }
                        else
                        {
                            // All three strings use _1stPerson here, unlike case 1, which uses a
                            // separate form for each subject kind.
                            enObject._1stPerson = (before1st + " " + adjectivModel._1stPerson + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject._3rdPersonSingler = (before3rd + " " + adjectivModel._1stPerson + " " + adjectivModel.genkei).Replace("  ", " ");
                            enObject.wordMultiple = (beforeMulti + " " + adjectivModel._1stPerson + " " + adjectivModel.genkei).Replace("  ", " ");
                        }
                        break;

                    default:
                        break;
                }
                // AfterEn is added only after a bare-genkei fallback; in the other branches it is
                // dropped.
                if (appendAfterText && aftertex != "")
                {
                    enObject._1stPerson += " " + aftertex;
                    enObject._3rdPersonSingler += " " + aftertex;
                    enObject.wordMultiple += " " + aftertex;
                }
                // Same subject-kind selection as the verb path; an unhandled subjectType leaves
                // the label unchanged unless the next check overwrites it.
                switch (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.subjectType)
                {
                    case Common.SUBJECTTYPE.FARSTPARSON:
                        text.text = enObject._1stPerson;
                        break;
                    case Common.SUBJECTTYPE.THIRDPARSON:
                        text.text = enObject._3rdPersonSingler;
                        break;
                    case Common.SUBJECTTYPE.EORDMULTIPLE:
                        text.text = enObject.wordMultiple;
                        break;
                    default:
                        break;
                }
                // With the first template (NowIndex 0), the label is always just genkei, which
                // overrides the sentence chosen above.
                if(SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowIndex == 0)
                {
                    text.text = adjectivModel.genkei;
                }
                
            }
            else
            {
                // Same jp/kv scheme as the verb path, built from the adjective's JpText and the
                // TextList2 template.
                string jp = textModel2.BeforeJp;
                string kv = textModel2.BeforeJp;
                jp += adjectivModel.JpText;
                kv += adjectivModel.JpText;

                // Adjectives handle only JpType P-1 to P-11 and never use the empty-column
                // JpFurigana fallback; any other JpType leaves BeforeJp + JpText.
                switch (adjectivModel.JpType)
                {
                    case "P-1":
                        jp += textModel2.Tyoe_1;
                        kv += textModel2.Tyoe_1_Keigo;
                        break;
                    case "P-2":
                        jp += textModel2.Tyoe_2;
                        kv += textModel2.Tyoe_2_Keigo;
                        break;
                    case "P-3":
                        jp += textModel2.Tyoe_3;
                        kv += textModel2.Tyoe_3_Keigo;
                        break;
                    case "P-4":
                        jp += textModel2.Tyoe_4;
                        kv += textModel2.Tyoe_4_Keigo;
                        break;
                    case "P-5":
                        jp += textModel2.Tyoe_5;
                        kv += textModel2.Tyoe_5_Keigo;
                        break;
                    case "P-6":
                        jp += textModel2.Tyoe_6;
                        kv += textModel2.Tyoe_6_Keigo;
                        break;
                    case "P-7":
                        jp += textModel2.Tyoe_7;
                        kv += textModel2.Tyoe_7_Keigo;
                        break;
                    case "P-8":
                        jp += textModel2.Tyoe_8;
                        kv += textModel2.Tyoe_8_Keigo;
                        break;
                    case "P-9":
                        jp += textModel2.Tyoe_9;
                        kv += textModel2.Tyoe_9_Keigo;
                        break;
                    case "P-10":
                        jp += textModel2.Tyoe_10;
                        kv += textModel2.Tyoe_10_Keigo;
                        break;
                    case "P-11":
                        jp += textModel2.Tyoe_11;
                        kv += textModel2.Tyoe_11_Keigo;
                        break;
                    default:
                        break;


                }
                // Same plain/kv selection as the verb path, but with no NowIndex 0 special case.
                if (SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype_ == QuickQuestionsCommon.TEXTTYPE.HYOUZYUN)
                {
                    text.text = Common.ExtractText(jp, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype);
                }
                else
                {
                    text.text = Common.ExtractText(kv, SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype);
                }
            }
        }
    }

    /// <summary>
    /// Copies the model that Init stored into the manager and sets the two kind flags so that
    /// exactly one of them is true. Then it refreshes both text areas and closes the selection
    /// panel.
    /// </summary>
    public void OnClickButton()
    {
        // isVerd reflects only the verb-path Init calls, so a component that Init never reached
        // takes the adjective branch with a null adjectivModel.
        if (isVerd)
        {
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowVerd = verbModel;
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd = true;
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isAdjectiv = false;
            // The English and Japanese refresh calls come after the model and flags are stored, so
            // they run with the new selection already in place.
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.main.SetEnOtherText();
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.main.SetJpOtherText();
        }
        else
        {
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.NowAdjectiv = adjectivModel;
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isVerd = false;
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.isAdjectiv = true;
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.main.SetEnOtherText();
            SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.main.SetJpOtherText();
        }
        // Runs for both branches; the verb/adjective panel is hidden once a choice is made.
        SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.main.VerdPanel.SetActive(false);
    }
}
