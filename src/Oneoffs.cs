using UnityEngine;

/* DIRECTION */
/// <summary>
/// Cardinal directions as named values, apart from Vector2.
/// </summary>
public enum Direction
{
    Up,
    Down,
    Left,
    Right
}

/* CARD TIER */
/// <summary>
/// Special is listed ahead of the top, mid and base tiers.
/// </summary>
public enum CardTier
{
    Special,
    Top,
    Mid,
    Base
}
