/*
 * Plays the game through typed commands and checks the scenes, board, pieces and screen text that
 * result. xUnit builds a new GameTests for each fact, so the constructor's Game.Start gives every
 * fact a fresh game on the main menu. Play hands each command to Game.Command and joins the
 * returned text, so a fact can assert on that output and also on the singletons' state, read
 * through the small helpers. In Level1 the board runs from x 0 to 7 and y 0 to 5.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each thing the game does, played from the start with typed commands, then the rules that these rest on.
public class GameTests
{
    public GameTests()
    {
        Game.Start();
    }

    static string Play(params string[] commands)
    {
        // The outputs stay in command order, joined by newlines, so the end-screen fact can use
        // EndsWith on the last command's text.
        return string.Join("\n", commands.Select(Game.Command));
    }

    static TileScript Tile(int x, int y)
    {
        // Gives null for a coordinate off the board, as Tile(8, 0) shows in the board fact.
        return BackroundScript.instance.GetTile(new Vector2Int(x, y));
    }

    static MouseScript Mouse
    {
        get { return PlayerManagerScript.instance.mouse; }
    }

    static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    static InventoryButtonScript Slot(int index)
    {
        // The index is zero-based, while commands name slots from 1, so Slot(0) is "Slot 1".
        return CanvasGameScript.instance.inventoryButtonScripts[index];
    }

    [Fact]
    public void MainMenuShowsLevelsGoesBackPlaysAndQuits()
    {
        Assert.Equal("MainMenu", Scene);
        Assert.Contains("Buttons: Level 1, Level 2, Back", Play("click Levels"));
        Assert.Contains("Buttons: Play, Levels, Quit", Play("click Back"));
        Play("click Play");
        Assert.Equal("Level1", Scene);
        Play("click Menu", "click Levels", "click Level 2");
        Assert.Equal("Level2", Scene);
        Assert.Equal(2, Singleton.instance.currentLevel);
        Play("click Menu", "click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelBuildsBoardWallsAndPiecesOnTheirTiles()
    {
        Play("click Play");
        Assert.Null(Tile(8, 0));
        // Neighbor order is right, down, left, up: (0, 0) has right (1, 0) and up (0, 1), and the
        // corner (7, 5) has down (7, 4) and left (6, 5). Off-board sides are null.
        Assert.Equal(new[] { Tile(1, 0), null, null, Tile(0, 1) }, Tile(0, 0).neighbors);
        Assert.Equal(new[] { null, Tile(7, 4), Tile(6, 5), null }, Tile(7, 5).neighbors);
        // Tiles sit 14 units apart, so Tile(x, y) is at (-56 + 14x, -42 + 14y). The two-tile wood
        // wall on (3, 0) and (4, 0) therefore centres at x = -7, midway between -14 and 0.
        Assert.Equal(new Vector3(-42, -28, -2), Tile(1, 1).transform.position);
        Assert.Equal(new Vector3(14, -7, -10), Camera.main.transform.position);
        ObstacleScript wood = ObstacleManagerScript.instance.obstacles.Single(o => o.material == ObstacleManagerScript.ObstacleMaterial.Wood);
        Assert.Equal(new[] { Tile(3, 0), Tile(4, 0) }, wood.tiles);
        Assert.Equal(new Vector3(-7, -42, -2), wood.transform.position);
        Assert.Equal(2 * (8 + 6) + 1, Engine.objects.Count(o => o.name == "Stone(Clone)"));
        Assert.Equal(Tile(0, 0), Mouse.tile);
        Assert.Equal(Tile(7, 0), PlayerManagerScript.instance.cheese.tile);
        Assert.Equal(new[] { Tile(1, 0), Tile(2, 0), Tile(3, 0) }, FungiManagerScript.instance.fungis.Select(f => f.tile));
        Assert.Equal(new[] { Tile(5, 0), Tile(5, 2) }, TrapManagerScript.instance.traps.Select(t => t.tile));
    }

    [Fact]
    public void ArrowsMoveTheMouseOneTileOverSpeedSecondsAndTurnIt()
    {
        Play("click Play");
        float start = Time.time;
        Play("Up");
        Assert.InRange(Time.time - start, Mouse.speed, Mouse.speed + 0.2f);
        Assert.Equal(Tile(0, 1), Mouse.tile);
        // Facing up gives 90 degrees, and facing down gives 270.
        Assert.Equal(90, Mouse.transform.rotation.eulerAngles.z);
        Play("Right", "Right", "Down");
        Assert.Equal(Tile(2, 0), Mouse.tile);
        Assert.Equal(270, Mouse.transform.rotation.eulerAngles.z);
        // Four arrows give four moves: (0, 0) to (0, 1), (1, 1), (2, 1), and then (2, 0).
        Assert.Equal(4, PlayerManagerScript.instance.moveCount);
    }

    [Fact]
    public void WallsTheEdgeAndATrapThatIsNotMoveableStopTheMouse()
    {
        // Left at (0, 0) is stopped by the edge and Up at (1, 0) is stopped by a wall. The turn
        // still happens, so direction becomes 3, the up index in the neighbor order.
        Play("click Play", "Left", "Right", "Up");
        Assert.Equal(Tile(1, 0), Mouse.tile);
        Assert.Equal(3, Mouse.direction);
        Play("Left", "Up", "Right", "Right", "Right", "Right", "Down");
        // traps[0] is the puffball on (5, 0), next to (4, 0), where the mouse now stands.
        TrapManagerScript.instance.traps[0].moveable = false;
        Play("Right");
        Assert.Equal(Tile(4, 0), Mouse.tile);
        // Only moves that happen count: one in the first Play call and seven in the second give 8,
        // and the two blocked arrows and the blocked Right add nothing.
        Assert.Equal(8, PlayerManagerScript.instance.moveCount);
    }

    [Fact]
    public void SpacePutsTheFungusIntoTheFirstEmptySlotAndHidesIt()
    {
        Play("click Play", "Space");
        Assert.All(CanvasGameScript.instance.inventoryButtonScripts, slot => Assert.Null(slot.fungi));
        Play("Right", "Space");
        FungiScript fire = FungiManagerScript.instance.fungis[0];
        Assert.Equal(fire, Slot(0).fungi);
        Assert.True(Slot(0).GetComponent<Button>().interactable);
        Assert.Equal(FungiManagerScript.FungiState.Taken, fire.state);
        Assert.False(fire.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void AFullInventoryLeavesTheFungusOnTheBoard()
    {
        Play("click Play");
        // With slot 2 gone, only two slots are left, so the third fungus, on (3, 0), finds no
        // empty slot.
        CanvasGameScript.instance.inventoryButtonScripts.RemoveAt(2);
        Play("Right", "Space", "Right", "Space", "Right", "Space");
        FungiScript invisible = FungiManagerScript.instance.fungis[2];
        Assert.Equal(FungiManagerScript.FungiState.Collectable, invisible.state);
        Assert.True(invisible.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void ASlotShowsItsInfoAndUsesItsFungus()
    {
        // Entering the empty second slot shows no info panel.
        Play("click Play", "Right", "Space", "enter Slot 2");
        Assert.False(Slot(1).infoPanel.gameObject.activeSelf);
        Assert.Contains("Info: Fire fungus: Burns the wooden wall in your way.", Play("enter Slot 1"));
        Play("leave Slot 1");
        Assert.False(Slot(0).infoPanel.gameObject.activeSelf);
        Play("click Slot 1");
        Assert.Equal(FungiManagerScript.FungiEffect.FireDeamon, Mouse.affectedByFungi.effect);
        Assert.Null(Slot(0).fungi);
        Assert.False(Slot(0).GetComponent<Button>().interactable);
    }

    [Fact]
    public void AFungusIsNotUsedWhileTheMouseMovesOrAnotherEffectIsOn()
    {
        Play("click Play", "Right", "Space", "Right", "Space");
        // One time step starts the Left move without finishing it, so the click below comes while
        // the mouse is moving.
        Engine.Press("Left");
        Engine.Frame(Game.TimeStep);
        Play("click Slot 1");
        Assert.Null(Mouse.affectedByFungi);
        // The first click turns fire on, and the second is refused because an effect is already
        // on, so the fungus in Slot 2 stays Taken.
        Play("click Slot 1", "click Slot 2");
        Assert.Equal(FungiManagerScript.FungiEffect.FireDeamon, Mouse.affectedByFungi.effect);
        Assert.Equal(FungiManagerScript.FungiState.Taken, Slot(1).fungi.state);
    }

    [Fact]
    public void FireTrailsShadowsBurnsWoodAndEndsAfterItsMoves()
    {
        Play("click Play", "Right", "Space", "click Slot 1");
        // Thirty shadows are laid out when fire starts, and the count holds until the effect ends.
        Assert.Equal(6 * 5, FungiManagerScript.instance.shadows.Count);
        Assert.Equal(Mouse.transform.position + new Vector3(-3, 0), FungiManagerScript.instance.shadows[2].transform.position);
        // From (1, 0), the first Right reaches (2, 0) and the second burns the wood at its own
        // position (-7, -42) instead of moving, so the third Right ends on (3, 0).
        Assert.Contains("Fire shown at (-7.0, -42.0, 0.0) for 0.3 s", Play("Right", "Right", "Right"));
        Assert.Empty(ObstacleManagerScript.instance.obstacles.Where(o => o.material == ObstacleManagerScript.ObstacleMaterial.Wood));
        Assert.Equal(Tile(3, 0), Mouse.tile);
        Assert.Equal(6 * 5, FungiManagerScript.instance.shadows.Count);
        // The fourth arrow after fire started ends the effect and clears the shadows, and it still
        // moves the mouse onto (4, 0).
        Play("Right");
        Assert.Null(Mouse.affectedByFungi);
        Assert.Empty(FungiManagerScript.instance.shadows);
        Assert.Equal(Tile(4, 0), Mouse.tile);
    }

    [Fact]
    public void FireDoesNotBurnStone()
    {
        Play("click Play", "Right", "Space", "click Slot 1", "Up");
        Assert.Equal(2, ObstacleManagerScript.instance.obstacles.Count);
        Assert.Equal(Tile(1, 0), Mouse.tile);
        Assert.Empty(Game.fires);
    }

    [Fact]
    public void FlyingFlashesTheTilesAndCarriesTheMouseOverAPuffball()
    {
        // Right, Right and Space take the fungus on (2, 0), which is fungis[1]. The mouse then
        // walks to (4, 1) before using it. One flashing per tile gives 8 * 6.
        Play("click Play", "Right", "Right", "Space", "Up", "Right", "Right", "click Slot 1");
        Assert.Equal(8 * 6, FungiManagerScript.instance.fungis[1].GetComponent<FlyingFungiScript>().flashings.Count);
        Assert.True(Mouse.moveAnimator.parameters["Fly"]);
        // Down reaches (4, 0). Right then carries the mouse onto the puffball at (5, 0), where it
        // stays alive and Waiting.
        Play("Down", "Right");
        Assert.Equal(MouseScript.MouseState.Waiting, Mouse.currentState);
        Assert.Equal(Tile(5, 0), Mouse.tile);
        Play("Right");
        Assert.Empty(Engine.objects.Where(o => o.name.Contains("flash")));
    }

    [Fact]
    public void InvisibleFadesTheMouseCirclesTheCameraAndPassesATrifidus()
    {
        Play("click Levels", "click Level 2", "Right", "Space", "click Slot 1");
        Assert.Equal(0.3f, Mouse.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.NotEqual(new Vector3(14, 0, -10), Camera.main.transform.position);
        Play("Right", "Left");
        Assert.Equal(MouseScript.MouseState.Waiting, Mouse.currentState);
        Play("Left");
        Assert.Equal(1, Mouse.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(new Vector3(14, 0, -10), Camera.main.transform.position);
    }

    [Fact]
    public void APuffballKillsTheMouseAndTheLevelStartsAgainASecondLater()
    {
        // The path ends on (4, 0), and the next Right steps onto the puffball at (5, 0).
        Play("click Play", "Up", "Right", "Right", "Right", "Right", "Down");
        float start = Time.time;
        string screen = Play("Right");
        Assert.Contains("Mouse (5, 0) facing Right, Death", screen);
        Assert.Contains("Puffball Puff=True", screen);
        // The time is one move plus about a second before the level reloads, which puts the mouse
        // back on (0, 0) with no moves counted.
        Assert.InRange(Time.time - start, Mouse.speed + 1, Mouse.speed + 1.5f);
        Assert.Equal(Tile(0, 0), Mouse.tile);
        Assert.Equal(0, PlayerManagerScript.instance.moveCount);
    }

    [Fact]
    public void ATrifidusKillsOnItsNeighboursAndNotOnADiagonalTile()
    {
        // This ends on (4, 1), which is diagonal to the trifidus on (5, 2), so the mouse survives.
        // Up to (4, 2) makes it a neighbour.
        Play("click Play", "Up", "Right", "Right", "Right", "Right");
        Assert.Equal(MouseScript.MouseState.Waiting, Mouse.currentState);
        Assert.Contains("Trifidus Acid=True", Play("Up"));
        Assert.Equal(Tile(0, 0), Mouse.tile);
    }

    [Fact]
    public void ReachingTheCheeseOfTheLastLevelOpensTheEndScreenWithNextDisabled()
    {
        // Level 2 is the last level, so the cheese reached on (3, 0) leads to an end screen whose
        // Next is disabled, and clicking it leaves currentLevel at 2.
        Play("click Levels", "click Level 2", "Right", "Space", "click Slot 1", "Right");
        float start = Time.time;
        string screen = Play("Right");
        Assert.Contains("Mouse (3, 0) facing Right, Win", screen);
        Assert.InRange(Time.time - start, Mouse.speed + 1, Mouse.speed + 1.5f);
        Assert.EndsWith("EndScene\nButtons: Next (disabled), Back", screen);
        Play("click Next");
        Assert.Equal(2, Singleton.instance.currentLevel);
        Play("click Back");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void NextOnTheEndScreenPlaysTheNextLevel()
    {
        // Four Ups reach (0, 4), seven Rights reach (7, 4), and four Downs reach the cheese on (7,
        // 0).
        Play("click Play", "Up", "Up", "Up", "Up", "Right", "Right", "Right", "Right", "Right", "Right", "Right", "Down", "Down", "Down", "Down");
        Assert.Equal("EndScene", Scene);
        Play("click Next");
        Assert.Equal("Level2", Scene);
        Assert.Equal(2, Singleton.instance.currentLevel);
    }

    [Fact]
    public void ReloadMenuAndCancelLeaveTheLevelAndCancelOnTheMenuQuits()
    {
        Play("click Play", "Right", "click Reload");
        Assert.Equal(Tile(0, 0), Mouse.tile);
        Assert.Equal(0, PlayerManagerScript.instance.moveCount);
        Play("click Menu");
        Assert.Equal("MainMenu", Scene);
        // Cancel in a level returns to the main menu, and Cancel on the main menu quits.
        Play("click Play", "Cancel");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("The game has quit.", Play("Cancel"));
    }
}
