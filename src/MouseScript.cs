/*
 * Player-controlled mouse. While Waiting, it reads one direction, turns to face it and slides to
 * the neighbour tile in a coroutine if that tile exists, no obstacle lies between and there is no
 * trap or only a moveable one. Under the fire effect, a blocked move instead destroys the obstacle
 * and shows a flame. After each slide it reports the move, triggers any trap affecting the new
 * tile, checks for the cheese and goes back to Waiting. Death and Win are final and, after one
 * second, reload the level or load the end scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MouseScript : MonoBehaviour
{
    public enum MouseState
    {
        Waiting,
        Moving,
        Death,
        Win
    }

    public Vector2Int startPosition = new Vector2Int(0, 0);
    public TileScript tile;
    /// <summary>
    /// Direction codes are 0 right, 1 down, 2 left and 3 up, matching the neighbour order in
    /// BackroundScript.
    /// </summary>
    public int direction;

    /// <summary>
    /// Used as the duration of one tile move in seconds, so a larger value means a slower mouse.
    /// </summary>
    public float speed = 1;
    public MouseState currentState = MouseState.Waiting;
    public FungiScript affectedByFungi;
    public Animator moveAnimator;

    void Start()
    {
        tile = BackroundScript.instance.GetTile(startPosition);
        if (tile == null)
        {
            Debug.Log("No tile");
        }
        transform.position = (Vector2)tile.transform.position;
    }

    void Update()
    {
        // Input only counts while Waiting, and Movement sets Moving at its first step, so holding
        // a key cannot start a second slide on top of the first.
        if (currentState == MouseState.Waiting)
        {
            // A held key moves again each time the mouse returns to Waiting; when several keys are
            // held, Right wins, then Down, Left and Up.
            if (Input.GetButton("Right"))
            {
                Move(0);
            }
            else if (Input.GetButton("Down"))
            {
                Move(1);
            }
            else if (Input.GetButton("Left"))
            {
                Move(2);
            }
            else if (Input.GetButton("Up"))
            {
                Move(3);
            }
            // Picking up fires only on the frame the key is pressed.
            if (Input.GetButtonDown("Space"))
            {
                TakeFungi();
            }
        }
    }

    void ChangeDirection(int newDirection)
    {
        direction = newDirection;
        float angle = 0;
        switch (direction)
        {
            case 0: 
                angle = 0;
                break;
            case 1:
                angle = 270; 
                break;
            case 2: 
                angle = 180; 
                break;
            case 3: 
                angle = 90; 
                break;
        }
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    void ChangeState(MouseState newState)
    {
        // Once Death or Win is set, later calls change nothing, so the Waiting set at the end of
        // Movement cannot undo them.
        if (currentState != MouseState.Death && currentState != MouseState.Win)
        {
            currentState = newState;
        }
    }

    void Move(int direction)
    {
        ChangeDirection(direction);
        if (tile.neighbors.Count > direction)
        {
            TileScript to = tile.neighbors[direction];
            if (to != null)
            {
                if (!ObstacleManagerScript.instance.IsObstacleBetweenTiles(tile, to))
                {
                    TrapScript trap = null;
                    // The move goes ahead onto an empty tile or onto one whose trap is moveable;
                    // any other trap blocks it.
                    if (!TrapManagerScript.instance.IsTrapOnTile(to, out trap) || trap.moveable)
                    {
                        StartCoroutine(Movement(tile, to, speed));
                    }
                }
                else if (affectedByFungi != null && affectedByFungi.effect == FungiManagerScript.FungiEffect.FireDeamon && ObstacleManagerScript.instance.TryDestroyObstacleBetweenTiles(tile, to))
                {
                    // Reached only when an obstacle blocks the way, the fire effect is active and
                    // the obstacle was destroyed; the mouse does not move on this input.
                    affectedByFungi.GetComponent<FireFungiScript>().MakeFire();
                }
            }
        }
    }

    IEnumerator Movement(TileScript from, TileScript to, float durration)
    {
        ChangeState(MouseState.Moving);
        // The animator flag depends on the current effect, and the same choice is used again on
        // arrival to clear it.
        if (affectedByFungi != null && affectedByFungi.effect == FungiManagerScript.FungiEffect.Flying)
        {
            moveAnimator.SetBool("Flying", true);
        }
        else if (affectedByFungi != null && affectedByFungi.effect == FungiManagerScript.FungiEffect.FireDeamon)
        {
            moveAnimator.SetBool("FireMove", true);
        }
        else
        {
            moveAnimator.SetBool("Moving", true);
        }
        // With a duration of 1 and a frame at time 0.5, time01 is 0.5 and the mouse is halfway;
        // the assignment after the loop snaps it onto the target tile.
        for (float time = 0; time < durration; time += Time.deltaTime)
        {
            float time01 = Mathf.InverseLerp(0, durration, time);
            transform.position = Vector2.Lerp(from.transform.position, to.transform.position, time01);
            yield return null;
        }
        transform.position = (Vector2)to.transform.position;
        tile = to;
        if (affectedByFungi != null && affectedByFungi.effect == FungiManagerScript.FungiEffect.Flying)
        {
            moveAnimator.SetBool("Flying", false);
        }
        else if (affectedByFungi != null && affectedByFungi.effect == FungiManagerScript.FungiEffect.FireDeamon)
        {
            moveAnimator.SetBool("FireMove", false);
        }
        else
        {
            moveAnimator.SetBool("Moving", false);
        }
        // StartCoroutine runs WinCoroutine up to its first yield, so Win is already set when
        // ChangeState(Waiting) is called and is kept.
        PlayerManagerScript.instance.Moved();
        CheckTile();
        ChangeState(MouseState.Waiting);
    }

    void CheckTile()
    {
        TrapScript trap;
        if (TrapManagerScript.instance.IsTileAffected(tile, out trap))
        {
            trap.ActivateTrap(this);
        }
        // Standing on the cheese's tile wins the level.
        if (PlayerManagerScript.instance.cheese.tile == tile)
        {
            StartCoroutine(WinCoroutine());
        }
    }

    void TakeFungi()
    {
        // The result is ignored: if the inventory is full, the fungus simply stays on the tile.
        FungiManagerScript.instance.TryGetFungi(tile);
    }

    public void AddEffect(FungiScript fungi)
    {
        affectedByFungi = fungi;
    }

    public void RemoveEffect(FungiScript fungi)
    {
        // Clears the effect only when the given fungus is the current one, so an older fungus
        // ending cannot remove a newer effect.
        if (affectedByFungi == fungi)
        {
            affectedByFungi = null;
        }
    }

    public void Death()
    {
        StartCoroutine(DeathCoroutine());
    }

    IEnumerator DeathCoroutine()
    {
        ChangeState(MouseState.Death);
        // Waits one second in the Death state, blocking input, then reloads the level.
        yield return new WaitForSeconds(1f);
        Singleton.instance.Reload();
    }

    IEnumerator WinCoroutine()
    {
        ChangeState(MouseState.Win);
        yield return new WaitForSeconds(1f);
        Singleton.instance.LoadEndScene();
    }
}
