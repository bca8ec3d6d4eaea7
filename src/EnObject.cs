/*
 * Plain data holder for three person-dependent forms of one English word.
 */
using UnityEngine;

public class EnObject
{

    public string _1stPerson;
    public string _3rdPersonSingler;
    public string wordMultiple;

}
