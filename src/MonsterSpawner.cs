/*
 * Declares only a parameterless void delegate type, monsterIsKilled.
 */
using UnityEngine;

public delegate void monsterIsKilled();
