/*
 * Base fungus: it places itself on its start tile as Collectable. When activated, it records the
 * current move count, marks itself Active and registers as the mouse's effect. CheckDurration ends
 * the effect after efectDurration moves, and subclasses add visuals in Activate and Deactivate.
 */
using UnityEngine;

public class FungiScript : MonoBehaviour
{
    public Vector2Int startPosition;
    public TileScript tile;
    public string fungiName;
    public string fungiDescription;
    public FungiManagerScript.FungiState state;
    public FungiManagerScript.FungiEffect effect;
    public int efectDurration = 3;
    private int startEfect;

    void Start()
    {
        tile = BackroundScript.instance.GetTile(startPosition);
        if (tile == null)
        {
            Debug.Log("No tile");
        }
        transform.position = (Vector2)tile.transform.position;
        state = FungiManagerScript.FungiState.Collectable;
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Subclass overrides call this first, so the state and the mouse's effect are set before their
    /// visuals start.
    /// </summary>
    public virtual void Activate()
    {
        startEfect = PlayerManagerScript.instance.moveCount;
        state = FungiManagerScript.FungiState.Active;
        PlayerManagerScript.instance.mouse.AddEffect(this);
    }

    public virtual void Deactivate()
    {
        state = FungiManagerScript.FungiState.None;
        PlayerManagerScript.instance.mouse.RemoveEffect(this);
    }

    public void CheckDurration()
    {
        // With efectDurration 3 and activation at move count 5, the effect ends when the count
        // reaches 8, which is the third move after activation.
        if (startEfect + efectDurration <= PlayerManagerScript.instance.moveCount)
        {
            Deactivate();
        }
    }
}
