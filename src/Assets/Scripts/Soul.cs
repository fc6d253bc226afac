/*
 * Shared character stats; extends Layers so subclasses can call Layer, and move gates Player.Move.
 */
using UnityEngine;

public class Soul : Layers
{
    public int life;
    public int mana;
    [Range(1, 7)]
    public float speed;
    public bool move;
}
