using UnityEngine;

public class PlayerManagerScript : MonoBehaviour
{
    public static PlayerManagerScript instance;

    public MouseScript mouse;
    public CheeseScript cheese;

    public int moveCount = 0;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // The mouse and cheese must be children of this object, or these fields stay null.
        mouse = GetComponentInChildren<MouseScript>();
        cheese = GetComponentInChildren<CheeseScript>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void Moved()
    {
        moveCount += 1;
        // Each move is counted before the fungi react to it.
        FungiManagerScript.instance.MouseMoved();
    }
}
