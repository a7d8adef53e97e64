/*
 * Tracks the fungi found among its children and the shared list of shadow objects. TryGetFungi
 * handles picking up a fungus on a tile: it moves the fungus into the inventory, hides it and
 * clears its shadows. MouseMoved makes each active fungus check whether its duration has run out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FungiManagerScript : MonoBehaviour
{
    /// <summary>
    /// Lifecycle: Collectable on the board, Taken in the inventory, Active while its effect runs,
    /// and None once the effect has ended.
    /// </summary>
    public enum FungiState
    {
        None,
        Collectable,
        Taken,
        Active
    }

    public enum FungiEffect
    {
        None,
        FireDeamon,
        Flying,
        Invisible
    }

    public static FungiManagerScript instance;
    public List<FungiScript> fungis = new List<FungiScript>();
    public List<ShadowScript> shadows = new List<ShadowScript>();

    void Start()
    {
        instance = this;
        // Only fungi that are children of this object when Start runs are tracked.
        fungis = GetComponentsInChildren<FungiScript>().ToList();
    }

    void Update()
    {
        
    }

    public bool TryGetFungi(TileScript tile)
    {
        // When several collectable fungi share a tile, the first one in list order is taken.
        if (fungis.Any(f => f.state == FungiState.Collectable && f.tile == tile))
        {
            FungiScript fungi = fungis.First(f => f.state == FungiState.Collectable && f.tile == tile);
            // If the inventory is full, the fungus stays Collectable and visible and false is
            // returned.
            if (CanvasGameScript.instance.TryAddFungiToInventory(fungi))
            {
                fungi.state = FungiState.Taken;
                fungi.GetComponent<SpriteRenderer>().enabled = false;
                DestroyPossibleShadows(fungi.gameObject);
                return true;
            }
        }
        return false;
    }

    public void DestroyPossibleShadows(GameObject originObject)
    {
        // Shadows are only created when the fire fungus activates, so without that effect there is
        // nothing to remove.
        if (PlayerManagerScript.instance.mouse.affectedByFungi != null &&
            PlayerManagerScript.instance.mouse.affectedByFungi.effect == FungiEffect.FireDeamon)
        {
            while (shadows.Any(s => s.origin == originObject))
            {
                ShadowScript shadow = shadows.First(s => s.origin == originObject);
                shadows.Remove(shadow);
                Destroy(shadow.gameObject);
            }
        }
    }

    public void MouseMoved()
    {
        foreach (FungiScript fungi in fungis)
        {
            if (fungi.state == FungiState.Active)
            {
                fungi.CheckDurration();
            }
        }
    }
}
