/*
 * Holds two alternative Japanese strings, stored as Hyouzyun and Keigo.
 */
using UnityEngine;

public class JpObject
{
    public string Hyouzyun;
    public string Keigo;
}
