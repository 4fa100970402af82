/*
 * Two gem hint kinds, Center and Fringe, with values 0 and 1.
 */
using UnityEngine;

public enum GemHintKind
{
    Center,
    Fringe,
}
