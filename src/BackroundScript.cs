/*
 * Builds a height-by-width grid of tile objects centred on this object, links each tile to its
 * four orthogonal neighbours and fits the main camera to the grid. Other scripts reach it through
 * the static instance and look tiles up by grid coordinate with GetTile, which only finds tiles
 * once Start has filled map.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackroundScript : MonoBehaviour
{
    public static BackroundScript instance;
    public GameObject tilePrefab;
    public GameObject horizontalObstaclePrefab;
    public GameObject verticalObstaclePrefab;
    public int width = 8;
    public int height = 6;
    public int size = 1;
    /// <summary>
    /// Rows are indexed by y and columns by x, so a tile is map[y][x].
    /// </summary>
    List<List<TileScript>> map = new List<List<TileScript>>();

    void Start()
    {
        instance = this;
        for (int i = 0; i < height; i++)
        {
            List<TileScript> row = new List<TileScript>();
            for (int j = 0; j < width; j++)
            {
                GameObject tile = Instantiate(tilePrefab, transform);
                // Integer division centres the grid: with width 8 and size 1, column 0 lands at x
                // = -4 and column 7 at x = 3.
                tile.transform.position = new Vector3((j - width / 2) * size, (i - height / 2) * size, -2);
                row.Add(tile.GetComponent<TileScript>());
            }
            map.Add(row);
        }
        CreateNeighbors();
        Camera.main.orthographicSize = (height + 2) * 5;
        Camera.main.transform.position += new Vector3(size, height % 2 == 0 ? -size / 2 : 0, 0);
    }

    void Update()
    {
        
    }

    void CreateNeighbors()
    {
        for (int i = 0; i < height; i++)
        {
            for (int j = 0; j < width; j++)
            {
                // Neighbour slots are right, down, left, up (indices 0 to 3), the same codes
                // MouseScript uses for direction. Edge tiles get null in the missing slots, so
                // every list has four entries.
                map[i][j].neighbors.Add(j < width - 1 ? map[i][j + 1] : null);
                map[i][j].neighbors.Add(i > 0 ? map[i - 1][j] : null);
                map[i][j].neighbors.Add(j > 0 ? map[i][j - 1] : null);
                map[i][j].neighbors.Add(i < height - 1 ? map[i + 1][j] : null);
            }
        }
    }

    public TileScript GetTile(Vector2Int position)
    {
        // Coordinates at or past width or height return null.
        if (position.y < height && position.x < width)
        {
            return map[position.y][position.x];
        }
        return null;
    }
}
