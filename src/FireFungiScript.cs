/*
 * Fungus that MouseScript uses for the FireDeamon effect. Activation sets the mouse's Fire
 * animation and spawns shadows for the mouse, the cheese, each collectable fungus and each trap,
 * all kept in FungiManagerScript's shared shadows list. Deactivation empties that list and
 * destroys every shadow. After the mouse destroys an obstacle, MouseScript calls MakeFire, which
 * shows a flame in front of the mouse for a moment.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FireFungiScript : FungiScript
{
    public GameObject shadowPrefab;
    public GameObject firePrefab;

    public override void Activate()
    {
        base.Activate();
        PlayerManagerScript.instance.mouse.moveAnimator.SetBool("Fire", true);
        CreateShadow(PlayerManagerScript.instance.mouse.gameObject);
        CreateShadow(PlayerManagerScript.instance.cheese.gameObject);
        foreach (FungiScript fungi in FungiManagerScript.instance.fungis)
        {
            // Only fungi still lying on the board get shadows; once a fungus is picked up,
            // FungiManagerScript.TryGetFungi removes its shadows.
            if (fungi.state == FungiManagerScript.FungiState.Collectable)
            {
                CreateShadow(fungi.gameObject);
            }
        }
        foreach (TrapScript trap in TrapManagerScript.instance.traps)
        {
            CreateShadow(trap.gameObject);
        }
    }

    void CreateShadow(GameObject origin)
    {
        // Each origin gets five shadows, passed indices 1 to 5 through AddShadow.
        for (int i = 0; i < 5; i++)
        {
            ShadowScript shadow = Instantiate(shadowPrefab, FungiManagerScript.instance.transform).GetComponent<ShadowScript>();
            shadow.AddShadow(origin, i + 1);
            FungiManagerScript.instance.shadows.Add(shadow);
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
        PlayerManagerScript.instance.mouse.moveAnimator.SetBool("Fire", false);
        // Removes from the front until the list is empty instead of using foreach, since removing
        // items inside a foreach over the same list would throw.
        while (FungiManagerScript.instance.shadows.Any())
        {
            ShadowScript shadow = FungiManagerScript.instance.shadows.First();
            FungiManagerScript.instance.shadows.Remove(shadow);
            Destroy(shadow.gameObject);
        }
    }

    public void MakeFire()
    {
        StartCoroutine(Firing());
    }

    IEnumerator Firing()
    {
        GameObject fire = Instantiate(firePrefab, FungiManagerScript.instance.transform);
        MouseScript mouse = PlayerManagerScript.instance.mouse;
        // Direction codes match MouseScript (0 right, 1 down, 2 left, 3 up); the flame is placed 7
        // units ahead and rotated to face that way.
        switch (mouse.direction)
        {
            case 0:
                fire.transform.position = mouse.transform.position + new Vector3(7, 0, 0);
                fire.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case 1:
                fire.transform.position = mouse.transform.position + new Vector3(0, -7, 0);
                fire.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 270));
                break;
            case 2:
                fire.transform.position = mouse.transform.position + new Vector3(-7, 0, 0);
                fire.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                break;
            case 3:
                fire.transform.position = mouse.transform.position + new Vector3(0, 7, 0);
                fire.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                break;
        }
        // The flame object is destroyed 0.3 seconds after it appears.
        yield return new WaitForSeconds(.3f);
        Destroy(fire);
    }
}
