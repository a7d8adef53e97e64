using System.Collections.Generic;
using UnityEngine;

public class TileScript : MonoBehaviour
{
    
    /// <summary>
    /// Adjacent tiles. TrifidusScript counts all of them as affected.
    /// </summary>
    public List<TileScript> neighbors = new List<TileScript>();
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
