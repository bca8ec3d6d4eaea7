/*
 * Holds one eight-column text row read by ReadTextCsvFile.
 */
using UnityEngine;

public class SuperQuickTextModel : MonoBehaviour
{
    public string[] EnTexts;
    public string EnText;
    public string JpText;
    public bool OptinEn;
}
