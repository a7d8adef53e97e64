/*
 * Collects the traps among its children at Start and answers which trap sits on, or reaches, a
 * given tile. When several traps match, it returns the first one in the traps list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrapManagerScript : MonoBehaviour
{
    public static TrapManagerScript instance;
    
    public List<TrapScript> traps = new List<TrapScript>();
    
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        traps = GetComponentsInChildren<TrapScript>().ToList();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public bool IsTrapOnTile(TileScript tile, out TrapScript trap)
    {
        if (traps.Any(t => t.tile == tile))
        {
            trap = traps.First(t => t.tile == tile); 
            return true;
        }

        // Whenever the result is false, the out value is null.
        trap = null;
        return false;
    }
    
    public bool IsTileAffected(TileScript tile, out TrapScript trap)
    {
        // AffectedTiles builds a fresh list on every call, and it runs once in Any and again in
        // First.
        if (traps.Any(t => t.AffectedTiles().Contains(tile)))
        {
            trap = traps.First(t => t.AffectedTiles().Contains(tile)); 
            return true;
        }

        trap = null;
        return false;
    }
}
