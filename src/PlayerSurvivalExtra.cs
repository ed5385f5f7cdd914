/*
 * Adds nothing to Player and inherits all of its behaviour unchanged.
 */
using UnityEngine;

[System.Serializable]
internal class PlayerSurvivalExtra : Player
{
}
