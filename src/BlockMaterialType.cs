/*
 * Block materials grouped by kind and temperature (Hot, Normal, Cold), with four brick variants
 * per temperature and three each for platform and soil.
 */
using UnityEngine;

public enum BlockMaterialType
{
    Brick_Hot_1,
    Brick_Hot_2,
    Brick_Hot_3,
    Brick_Hot_4,
    Brick_Normal_1,
    Brick_Normal_2,
    Brick_Normal_3,
    Brick_Normal_4,
    Brick_Cold_1,
    Brick_Cold_2,
    Brick_Cold_3,
    Brick_Cold_4,
    /// <summary>
    /// Values are implicit, so inserting or reordering members shifts every later integer value.
    /// </summary>
    Platform_Hot_1,
    Platform_Hot_2,
    Platform_Hot_3,
    Platform_Normal_1,
    Platform_Normal_2,
    Platform_Normal_3,
    Platform_Cold_1,
    Platform_Cold_2,
    Platform_Cold_3,
    Soil_Hot_1,
    Soil_Hot_2,
    Soil_Hot_3,
    Soil_Normal_1,
    Soil_Normal_2,
    Soil_Normal_3,
    Soil_Cold_1,
    Soil_Cold_2,
    Soil_Cold_3,
}
