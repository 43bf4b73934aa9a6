using UnityEngine;

/* DIRECTION */
public enum Direction
{
    /// <summary>
    /// Cardinal directions as named values, apart from Vector2.
    /// </summary>
    Up,
    Down,
    Left,
    Right
}

/* CARD TIER */
public enum CardTier
{
    /// <summary>
    /// Special is listed ahead of the top, mid and base tiers.
    /// </summary>
    Special,
    Top,
    Mid,
    Base
}
