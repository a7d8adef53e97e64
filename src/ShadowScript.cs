/*
 * Keeps a translucent copy of another sprite trailing it by distance units to the left. After
 * AddShadow sets it up, it copies the origin's position, rotation and sprite every frame.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour
{
    private int distance;
    public GameObject origin;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = origin.transform.position + new Vector3(-distance, 0);
        transform.rotation = origin.transform.rotation;
        GetComponent<SpriteRenderer>().sprite = origin.GetComponent<SpriteRenderer>().sprite;
    }

    public void AddShadow(GameObject origin, int distance)
    {
        this.origin = origin;
        this.distance = distance;
        var spr = GetComponent<SpriteRenderer>();
        spr.sprite = origin.GetComponent<SpriteRenderer>().sprite;
        // Alpha fades with distance: 1 gives 0.5, 3 gives 0.3 and 6 gives 0.
        spr.color = new Color(1,1,1, 0.6f - distance * 0.1f);
        spr.sortingLayerID = origin.GetComponent<SpriteRenderer>().sortingLayerID;
        // Shadows with larger distances draw later within the origin's sorting layer.
        spr.sortingOrder = distance;
        transform.position = origin.transform.position + new Vector3(-distance, 0);
        transform.rotation = origin.transform.rotation;
        transform.localScale = origin.transform.localScale;
    }
}
