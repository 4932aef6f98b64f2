/*
 * Subclass of Switchs that adds only a protected flag, on, which starts true.
 */
using UnityEngine;

public class SwithsOther : Switchs
{
    protected bool on = true;
}
