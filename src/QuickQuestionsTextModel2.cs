/*
 * Data component for one sentence entry: English lead-in text for first person, third person
 * singular and plural subjects, trailing English text, Japanese text, level and type numbers, and
 * eleven numbered strings.
 */
using UnityEngine;

public class QuickQuestionsTextModel2 : MonoBehaviour
{
    public string BeforeEn_1stPerson;
    public string BeforeEn_3rdPersonSingler;
    public string BeforeEn_wordMultiple;
    public string AfterEn;
    public int Type;

    public string BeforeJp;
    public int LV;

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


    /// <summary>
    /// Each Keigo string pairs with the plain string of the same number above, from Tyoe_1 to
    /// Tyoe_11.
    /// </summary>
    public string Tyoe_1_Keigo;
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


}
