/*
 * Builds the board's wall segments and answers whether a wall stands between two tiles. At Start
 * the four inspector position lists are turned into obstacle instances, stone before wood, and
 * each is stamped with its material and orientation. AddObstacles then places each obstacle
 * between its two grid tiles and rings the board with border stones. IsObstacleBetweenTiles and
 * TryDestroyObstacleBetweenTiles find an obstacle by the pair of tiles it was linked to, so they
 * only see obstacles that AddObstacles could place.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObstacleManagerScript : MonoBehaviour
{
    public enum ObstacleMaterial
    {
        Wood,
        Stone,
    }
    
    public enum ObstacleType
    {
        Horizontal,
        Vertical,
    }

    /// <summary>
    /// Assigned in Start, so it points at whichever manager started last.
    /// </summary>
    public static ObstacleManagerScript instance;

    /// <summary>
    /// Holds only obstacles built from the four position lists. Border stones made in AddObstacles
    /// are never added here, so the tile lookups below never match them.
    /// </summary>
    public List<ObstacleScript> obstacles = new List<ObstacleScript>();
    /// <summary>
    /// Each entry is the first of the two tiles the wall separates. AddObstacles derives the second
    /// tile from the obstacle's orientation.
    /// </summary>
    public List<Vector2Int> horizontalWoodObstaclePositions = new List<Vector2Int>();
    public List<Vector2Int> verticalWoodObstaclePositions = new List<Vector2Int>();
    public List<Vector2Int> horizontalStoneObstaclePositions = new List<Vector2Int>();
    public List<Vector2Int> verticalStoneObstaclePositions = new List<Vector2Int>();
    
    public GameObject woodPrefab;
    public GameObject stonePrefab;
    
    // Start is called before the first frame update
    void Start()
    {
        instance = this;

        foreach (var obstaclePos in horizontalStoneObstaclePositions)
        {
            var obstacle = Instantiate(stonePrefab, transform).GetComponent<ObstacleScript>();
            obstacle.position = obstaclePos;
            obstacle.material = ObstacleMaterial.Stone;
            obstacle.type = ObstacleType.Horizontal;
            obstacles.Add(obstacle);
        }
        foreach (var obstaclePos in verticalStoneObstaclePositions)
        {
            var obstacle = Instantiate(stonePrefab, transform).GetComponent<ObstacleScript>();
            obstacle.position = obstaclePos;
            obstacle.material = ObstacleMaterial.Stone;
            obstacle.type = ObstacleType.Vertical;
            obstacles.Add(obstacle);
        }
        foreach (var obstaclePos in horizontalWoodObstaclePositions)
        {
            var obstacle = Instantiate(woodPrefab, transform).GetComponent<ObstacleScript>();
            obstacle.position = obstaclePos;
            obstacle.material = ObstacleMaterial.Wood;
            obstacle.type = ObstacleType.Horizontal;
            obstacles.Add(obstacle);
        }
        foreach (var obstaclePos in verticalWoodObstaclePositions)
        {
            var obstacle = Instantiate(woodPrefab, transform).GetComponent<ObstacleScript>();
            obstacle.position = obstaclePos;
            obstacle.material = ObstacleMaterial.Wood;
            obstacle.type = ObstacleType.Vertical;
            obstacles.Add(obstacle);
        }

        // Runs after all four lists have been turned into objects, so placement covers every
        // obstacle.
        AddObstacles();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void AddObstacles()
    {
       
        
        foreach (var obstacle in obstacles)
        {
            TileScript tile1 = BackroundScript.instance.GetTile(obstacle.position);
            // A horizontal wall pairs the tile with the one at y + 1, and a vertical wall pairs it
            // with the one at x + 1. For example, a horizontal wall at (2,3) links tiles (2,3) and
            // (2,4).
            TileScript tile2 = BackroundScript.instance.GetTile(obstacle.position + (obstacle.type == ObstacleType.Horizontal ? new Vector2Int(0,1) : new Vector2Int(1,0)));
            // If either tile is missing, the obstacle keeps the prefab's transform and an empty
            // tiles list, so no lookup ever matches it.
            if (tile1 != null && tile2 != null)
            {
                // Sits halfway between the two tile centres, on their shared edge. A horizontal
                // wall keeps rotation 0 and a vertical one is turned 90 degrees.
                obstacle.transform.position = Vector3.Lerp(tile1.transform.position,tile2.transform.position, 0.5f);
                obstacle.transform.rotation = Quaternion.Euler(0, 0, obstacle.type == ObstacleType.Horizontal ? 0 : 90);
                    
                obstacle.tiles.Add(tile1);
                obstacle.tiles.Add(tile2);
            }
        }

        //Outer borders
        for (var x = 0; x < BackroundScript.instance.width; x++)
        {
            for(var y = 0; y < BackroundScript.instance.height; y++)
            {
                if (x == 0)
                {
                    TileScript tile1 = BackroundScript.instance.GetTile(new Vector2Int(x,y));
                    GameObject stone = Instantiate(stonePrefab, transform);
                    stone.transform.position = tile1.transform.position + new Vector3(-BackroundScript.instance.size/2, 0);
                    stone.transform.rotation = Quaternion.Euler(0, 0, 90);
                }
                if (y == 0)
                {
                    TileScript tile1 = BackroundScript.instance.GetTile(new Vector2Int(x,y));
                    GameObject stone = Instantiate(stonePrefab, transform);
                    stone.transform.position = tile1.transform.position + new Vector3(0, -BackroundScript.instance.size/2);
                    stone.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                if (x == BackroundScript.instance.width-1)
                {
                    TileScript tile1 = BackroundScript.instance.GetTile(new Vector2Int(x,y));
                    GameObject stone = Instantiate(stonePrefab, transform);
                    stone.transform.position = tile1.transform.position + new Vector3(BackroundScript.instance.size/2, 0);
                    stone.transform.rotation = Quaternion.Euler(0, 0, 90);
                }
                if (y == BackroundScript.instance.height-1)
                {
                    TileScript tile1 = BackroundScript.instance.GetTile(new Vector2Int(x,y));
                    GameObject stone = Instantiate(stonePrefab, transform);
                    stone.transform.position = tile1.transform.position + new Vector3(0, BackroundScript.instance.size/2);
                    stone.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
        }
        
    }

    /// <summary>
    /// The order of the two tiles does not matter. Material is ignored, so both wood and stone
    /// count.
    /// </summary>
    public bool IsObstacleBetweenTiles(TileScript tile1, TileScript tile2)
    {
        return obstacles.Any(o => o.tiles.Contains(tile1) && o.tiles.Contains(tile2));
    }

    public bool TryDestroyObstacleBetweenTiles(TileScript tile1, TileScript tile2)
    {
        // Only wood matches here. A stone wall between the tiles makes this return false even
        // though IsObstacleBetweenTiles returns true.
        var o = obstacles.FirstOrDefault(ob => ob.tiles.Contains(tile1) && ob.tiles.Contains(tile2) && ob.material == ObstacleMaterial.Wood);
        if (o != null)
        {
            // Removed from the list before Destroy so the lookups stop matching it at once, since
            // Destroy only takes effect at the end of the frame.
            obstacles.Remove(o);
            Destroy(o.gameObject);
            return true;
        }

        return false;
    }
}
