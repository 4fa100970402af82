/*
 * Two enemy kinds, where HotEnemy is an alias sharing Hot's value.
 */
using UnityEngine;

public enum EnemyType
{
    Hot,
    Cool,
    HotEnemy = Hot,
}
