/*
 * One sentence row from the 43-column text CSV. It holds three English lead-ins chosen by subject
 * person, an English ending, an integer VType, and a Japanese lead-in with level. These are
 * followed by 18 Tyoe strings and 18 Keigo strings, all filled in column order by ReadTextCsvFile.
 */
using UnityEngine;

public class QuickQuestionsTextModel : MonoBehaviour
{
    //英語
    public string BeforeEn_1stPerson;
    public string BeforeEn_3rdPersonSingler;
    public string BeforeEn_wordMultiple;
    public string AfterEn;

    public int VType;

    //日本語
    public string BeforeJp;
    public int LV;
    /// <summary>
    /// Tyoe_n is filled from column 6 + n of the row.
    /// </summary>
    public string Tyoe_1;
    public string Tyoe_2;
    public string Tyoe_3;
    public string Tyoe_4;
    public string Tyoe_5;
    public string Tyoe_6;
    public string Tyoe_7;
    public string Tyoe_8;
    public string Tyoe_9;
    public string Tyoe_10;
    public string Tyoe_11;
    public string Tyoe_12;
    public string Tyoe_13;
    public string Tyoe_14;
    public string Tyoe_15;
    public string Tyoe_16;
    public string Tyoe_17;
    public string Tyoe_18;

    //日本語敬語
    public string Tyoe_1_Keigo;
    /// <summary>
    /// Tyoe_n_Keigo pairs with Tyoe_n and is filled from column 24 + n.
    /// </summary>
    public string Tyoe_2_Keigo;
    public string Tyoe_3_Keigo;
    public string Tyoe_4_Keigo;
    public string Tyoe_5_Keigo;
    public string Tyoe_6_Keigo;
    public string Tyoe_7_Keigo;
    public string Tyoe_8_Keigo;
    public string Tyoe_9_Keigo;
    public string Tyoe_10_Keigo;
    public string Tyoe_11_Keigo;
    public string Tyoe_12_Keigo;
    public string Tyoe_13_Keigo;
    public string Tyoe_14_Keigo;
    public string Tyoe_15_Keigo;
    public string Tyoe_16_Keigo;
    public string Tyoe_17_Keigo;
    public string Tyoe_18_Keigo;

}
