/*
 * Fungus that switches the mouse to its Fly animation and, while active, covers every grid tile
 * with a coloured flash object. The flashes are kept in this fungus's own flashings list, not in
 * the manager's list, and Deactivate destroys them all.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FlyingFungiScript : FungiScript
{
    public List<GameObject> flashings = new List<GameObject>();
    public GameObject redFlashPrefab;
    public GameObject greenFlashPrefab;
    public GameObject blueFlashPrefab;

    public override void Activate()
    {
        base.Activate();
        PlayerManagerScript.instance.mouse.moveAnimator.SetBool("Fly", true);
        for (int i = 0; i < BackroundScript.instance.width; i++)
        {
            for (int j = 0; j < BackroundScript.instance.height; j++)
            {
                TileScript tile = BackroundScript.instance.GetTile(new Vector2Int(i, j));
                if (tile != null)
                {
                    GameObject flash = null;
                    // The colour follows the diagonal index i + j: (0,0) is red, (1,0) green,
                    // (1,1) blue and (2,1) red again, so stripes repeat every three diagonals.
                    if ((i + j) % 3 == 0)
                    {
                        flash = Instantiate(redFlashPrefab, FungiManagerScript.instance.transform);
                    }
                    else if ((i + j) % 3 == 1)
                    {
                        flash = Instantiate(greenFlashPrefab, FungiManagerScript.instance.transform);
                    }
                    else
                    {
                        flash = Instantiate(blueFlashPrefab, FungiManagerScript.instance.transform);
                    }
                    flash.transform.position = tile.transform.position;
                    flashings.Add(flash);
                }
            }
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
        PlayerManagerScript.instance.mouse.moveAnimator.SetBool("Fly", false);
        // Drains the list from the front so no list is changed while it is being enumerated.
        while (flashings.Any())
        {
            GameObject flash = flashings.First();
            flashings.Remove(flash);
            Destroy(flash);
        }
    }
}
