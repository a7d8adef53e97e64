/*
 * Fungus that fades the mouse sprite to 30 percent opacity over one second and, while active,
 * moves the main camera in a circle each frame. Deactivation fades the sprite back over one second
 * and puts the camera straight back at the position saved when the effect started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InvisibleFungiScript : FungiScript
{
    public float radius = 1;
    public float speed = 1;
    /// <summary>
    /// Opacity the mouse sprite fades down to.
    /// </summary>
    private float lowestAlpha = 0.3f;

    private Vector3 startCameraPosition;
    private Vector3 centerPosition;
    private bool rotate;
    private float angle;

    void Update()
    {
        if (rotate)
        {
            // The angle grows by speed radians per second and is not reset between activations.
            angle += Time.deltaTime * speed;
            Camera.main.transform.position = centerPosition + radius * new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));
        }
    }

    public override void Activate()
    {
        base.Activate();
        StartCoroutine(SetMouseInvisible(PlayerManagerScript.instance.mouse));
        startCameraPosition = Camera.main.transform.position;
        // The orbit's centre is radius units to the right of the saved camera position.
        centerPosition = startCameraPosition + new Vector3(radius, 0, 0);
        rotate = true;
    }

    IEnumerator SetMouseInvisible(MouseScript mouse)
    {
        for (float time = 0; time < 1f; time += Time.deltaTime)
        {
            // At time 0.5 the alpha is Lerp(1, 0.3, 0.5) = 0.65; the assignment after the loop
            // sets the exact end value, since the loop stops just short of 1.
            float time01 = Mathf.InverseLerp(0, 1, time);
            float alpha = Mathf.Lerp(1, lowestAlpha, time01);
            mouse.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        mouse.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, lowestAlpha);
    }

    IEnumerator SetMouseVisible(MouseScript mouse)
    {
        for (float time = 0; time < 1f; time += Time.deltaTime)
        {
            float time01 = Mathf.InverseLerp(0, 1, time);
            float alpha = Mathf.Lerp(lowestAlpha, 1, time01);
            mouse.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        mouse.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }

    public override void Deactivate()
    {
        base.Deactivate();
        StartCoroutine(SetMouseVisible(PlayerManagerScript.instance.mouse));
        rotate = false;
        Camera.main.transform.position = startCameraPosition;
    }
}
