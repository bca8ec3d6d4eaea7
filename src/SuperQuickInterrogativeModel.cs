/*
 * Data holder for one interrogative row from ReadInterrogativeCsvFile.
 */
using UnityEngine;

public class SuperQuickInterrogativeModel : MonoBehaviour
{
    public string EnText;
    public bool isDoing;
    public string JpText;

}
