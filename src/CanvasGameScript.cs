/*
 * Holds the game UI's inventory slots, puts a picked-up fungus into the first empty slot, and
 * passes the reload and cancel buttons on to Singleton.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CanvasGameScript : MonoBehaviour
{
    public static CanvasGameScript instance;
    public List<InventoryButtonScript> inventoryButtonScripts = new List<InventoryButtonScript>();

    void Start()
    {
        instance = this;
    }

    void Update()
    {
        
    }

    public bool TryAddFungiToInventory(FungiScript fungi)
    {
        // Returns false without changing anything when every slot already holds a fungus, so the
        // caller can leave the fungus on the board.
        if (inventoryButtonScripts.Any(b => b.fungi == null))
        {
            inventoryButtonScripts.First(b => b.fungi == null).SetFungi(fungi);
            return true;
        }
        return false;
    }

    public void OnReloadClick()
    {
        Singleton.instance.Reload();
    }

    public void OnCancelClick()
    {
        Singleton.instance.Quit();
    }
}
