/*
 * String constants naming Unity tags, so every tag check shares one spelling instead of repeating
 * literals.
 */
using UnityEngine;

public class GameTags
{
    public const string PLAYER_TAG      = "Player";
    public const string ENEMY_TAG       = "Enemy";
    public const string ENEMY_CARD_TAG  = "EnemyCard";
    public const string SPADERANG_TAG   = "Spaderang";
    public const string ARROW_TAG       = "Arrow";
    public const string SWITCH_TAG      = "Switch";
}
