/*
 * Data holder for one auxiliary-verb row, filled column by column by ReadAuxiliaryVerbCsvFile.
 */
using UnityEngine;

public class SuperQuickAuxiliaryVerbModel : MonoBehaviour
{
    public string _1stPerson;
    public string _3rdPersonSingler;
    /// <summary>
    /// 複数形,未来進行
    /// </summary>
    public string wordMultiple;
    public string JpText;

}
