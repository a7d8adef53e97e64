using System.Collections.Generic;
using UnityEngine;

public class TrapScript : MonoBehaviour
{
    public Vector2Int startPosition;
    
    public TileScript tile;

    public bool moveable = true;
    
    // Start is called before the first frame update
    void Start()
    {
        // BackroundScript.instance must already be set when this Start runs.
        tile = BackroundScript.instance.GetTile(startPosition);
        if (tile == null)
        {
            Debug.Log("No tile"); 
        }
        // The cast to Vector2 drops z, so the trap always sits at z = 0.
        transform.position = (Vector2)tile.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public virtual void ActivateTrap(MouseScript mouse)
    {
        
    }

    /// <summary>
    /// A base trap affects no tiles.
    /// </summary>
    public virtual List<TileScript> AffectedTiles()
    {
        return new List<TileScript>();
    }
}
