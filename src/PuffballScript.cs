/*
 * Trap that kills a mouse unless the mouse's fungi effect is Flying. It covers only its own tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class PuffballScript : TrapScript
{
    public Animator puffAnimator;

    public override void ActivateTrap(MouseScript mouse)
    {
        base.ActivateTrap(mouse);
        // A mouse with no fungi effect at all also dies.
        if (mouse.affectedByFungi == null || mouse.affectedByFungi.effect != FungiManagerScript.FungiEffect.Flying)
        {
            puffAnimator.SetTrigger("Puff");
            mouse.Death();
        }
    }

    
    public override List<TileScript> AffectedTiles()
    {
        var affectedTiles = new List<TileScript>();
        affectedTiles.Add(tile);
        return affectedTiles;
    }
}
