/*
 * Holds the shared state of the quick-questions game in one scene singleton. It keeps lists of
 * interrogative, auxiliary verb, subject, verb, adjective and sentence models, plus the play
 * page's current choices: display language, subject type, sentence type, and the current verb or
 * adjective with their flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuickQuestionsAppManager : SingletonMonoBehaviour<QuickQuestionsAppManager>
{
    public List<QuickQuestionsInterrogativeModel> InterrogativeList;//疑問文辞書
    public List<QuickQuestionsAuxiliaryVerbModel> AuxiliaryVerbList;//助動詞辞書
    public List<QuickQuestionsAuxiliaryVerbModel> AuxiliaryVerbList2;//助動詞辞書
    public List<QuickQuestionsSubjectModel> SubjectList;//主語辞書
    public List<QuickQuestionsVerbModel> VerdList;//動詞辞書
    public List<QuickQuestionsTextModel> TextList;//文章辞書
    public List<QuickQuestionsAdjectivModel> adjectivModelsList;//形容詞辞書
    public List<QuickQuestionsTextModel2> TextList2;//文章辞書


    //---------遊ぶページで使う変数---------//

    //表示言語
    public Common.TextTypes texttype;

    //表示する英語の主語の言語(代名詞 or 固有名詞)
    public Common.SUBJECTTYPE subjectType;

    //表示するテキストの種類(疑問文、否定文、肯定文、その他)
    public QuickQuestionsCommon.TEXTTYPE texttype_;

    //現在の動詞構文
    public QuickQuestionsVerbModel NowVerd;

    public QuickQuestionsAdjectivModel NowAdjectiv;
    public bool isVerd;
    public bool isAdjectiv;

    public string NowObject;

    public QuickQuestionsMain main;

    
    void Start()
    {
        // Start runs once when the scene starts, so a display language set in the Inspector is
        // replaced by Hiragana. It writes through Instance rather than this.
        SingletonMonoBehaviour<QuickQuestionsAppManager>.Instance.texttype = Common.TextTypes.Hiragana;
    }


    public bool ShowVerd;
    public bool isNotting;
    public int NowIndex;
    public int Phreseindex;

}
