/*
 * Trap that kills a mouse unless the mouse's fungi effect is Invisible. It reaches its own tile
 * plus every neighbor of that tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrifidusScript : TrapScript
{
    public Animator PoisonAnimator;

    public override void ActivateTrap(MouseScript mouse)
    {
        base.ActivateTrap(mouse);
        if (mouse.affectedByFungi == null || mouse.affectedByFungi.effect != FungiManagerScript.FungiEffect.Invisible)
        {
            PoisonAnimator.SetTrigger("Acid");
            mouse.Death();
        }
    }

    public override List<TileScript> AffectedTiles()
    {
        var affectedTiles = new List<TileScript>();
        affectedTiles.Add(tile);
        // For example, a tile with four neighbors yields five affected tiles, with the trap's own
        // tile first.
        foreach (var tileNeighbor in tile.neighbors)
        {
            affectedTiles.Add(tileNeighbor);
        }
        return affectedTiles;
    }
}
