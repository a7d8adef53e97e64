using System.Collections.Generic;
using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
    public Vector2Int position;

    public ObstacleManagerScript.ObstacleMaterial material;
    public ObstacleManagerScript.ObstacleType type;
    
    /// <summary>
    /// Filled by ObstacleManagerScript.AddObstacles with the two tiles this obstacle separates. It
    /// stays empty if either tile is off the board.
    /// </summary>
    public List<TileScript> tiles = new List<TileScript>();
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
