/*
 * Sources a fire can come from: player, hot enemy, grass or checkpoint.
 */
using UnityEngine;

public enum FireKind
{
    Player,
    HotEnemy,
    Grass,
    CheckPoint,
}
