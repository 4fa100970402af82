/*
 * Smoke variants Hot and Cool, in the same order as EnemyType.
 */
using UnityEngine;

public enum SmokeType
{
    Hot,
    Cool,
}
