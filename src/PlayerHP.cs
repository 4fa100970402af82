/*
 * Player health stages, ordered from Die (0) through NoFire to Fire (2).
 */
using UnityEngine;

public enum PlayerHP
{
    Die,
    NoFire,
    Fire,
}
