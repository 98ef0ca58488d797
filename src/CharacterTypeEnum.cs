using UnityEngine;

/// <summary>
/// Character type.
/// </summary>
/// <param name="CIVILIANFEMALE">Casual female character.</param>
/// <param name="CIVILIANMALE">Casual male character.</param>
/// <param name="ENEMY">Enemy character.</param>
public enum CharacterTypeEnum
{
    /// <summary>
    /// Values are 0, 1, 2 in order; default is CIVILIANFEMALE; reordering changes serialized
    /// fields.
    /// </summary>
    CIVILIANFEMALE, CIVILIANMALE, ENEMY
}
