/*
 * Singleton holding the word and text lists that the SuperQuickFileUtils CSV readers append to,
 * plus the current text type, which Start sets to Hiragana.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuperQuickAppManager : SingletonMonoBehaviour<SuperQuickAppManager>
{
    public List<SuperQuickInterrogativeModel> InterrogativeList;
    public List<SuperQuickAuxiliaryVerbModel> AuxiliaryVerbList;
    public List<SuperQuickAuxiliaryVerbModel> AuxiliaryVerbList2;
    public List<SuperQuickSubjectModel> SubjectList;
    public List<SuperQuickVerbModel> VerdList;
    public List<SuperQuickTextModel> TextList;

    public Common.TextTypes texttype;

    // Start is called before the first frame update
    void Start()
    {
        SingletonMonoBehaviour<SuperQuickAppManager>.Instance.texttype = Common.TextTypes.Hiragana;
    }


}
