/*
 * Holds one seven-column verb row read by ReadVerbCsvFile, in column order.
 */
using UnityEngine;

public class SuperQuickVerbModel : MonoBehaviour
{
    public string _1stPerson;
    public string _3rdPersonSingler;
    public string wordMultiple;
    public string zyodousi;
    public string JpText;
    public string Type;
    public bool isShow;

}
