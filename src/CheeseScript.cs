/*
 * Places the cheese on the grid tile at startPosition; MouseScript compares its own tile with this
 * tile to detect a win.
 */
using UnityEngine;

public class CheeseScript : MonoBehaviour
{
    public Vector2Int startPosition;
    public TileScript tile;

    void Start()
    {
        tile = BackroundScript.instance.GetTile(startPosition);
        if (tile == null)
        {
            Debug.Log("No tile");
        }
        transform.position = (Vector2)tile.transform.position;
    }

    void Update()
    {
        
    }
}
