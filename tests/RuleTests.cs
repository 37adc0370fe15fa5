/*
 * Rule tests cover movement against walls, how the left stick maps onto directional key states,
 * when enemies notice the player, and the camera's default zoom. Input is driven either through
 * Play or by setting Input's states directly, with keystate copied into oldKeystate after each
 * frame as Play.Step does.
 */
using System.Collections.Generic;
using LudumDare28;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public class RuleTests
{
    [Fact]
    public void MoveStopsFlushAtAWallOnEachSideAndSlidesAlongIt()
    {
        Play.Arena(7, 4);
        // Inner edges of the border walls: the right border begins at tile mapWidth − 1, and the
        // left one ends at one tile (48 pixels).
        float far = (Constants.mapWidth - 1) * Global.tileSize;
        float near = Global.tileSize;

        Play.Steps(60, Buttons.DPadRight);
        Assert.Equal(far, Global.player.CollisionRect.Left + Global.player.CollisionRect.Width);
        // Holding a diagonal against the right wall still moves the player down until both edges
        // are flush.
        Play.Steps(150, Buttons.DPadRight, Buttons.DPadDown);
        Assert.Equal(far, Global.player.CollisionRect.Left + Global.player.CollisionRect.Width);
        Assert.Equal(far, Global.player.CollisionRect.Top + Global.player.CollisionRect.Height);
        Play.Steps(250, Buttons.DPadLeft, Buttons.DPadUp);
        Assert.Equal(near, Global.player.CollisionRect.Left);
        Assert.Equal(near, Global.player.CollisionRect.Top);
    }

    [Fact]
    public void LeftStickIsPressedHeldAndReleasedLikeTheDPad()
    {
        GamePadState left = new GamePadState(new Vector2(-1, 0), Vector2.Zero, 0f, 0f, new Buttons[0]);
        GamePadState none = new GamePadState();
        List<string> seen = new List<string>();
        foreach (GamePadState pad in new[] { none, none, left, left, left, left, none, none, none })
        {
            Input.keystate = pad;
            Input.Update();
            // Each frame records P, H and R for press, hold and release of the Left key; frames
            // with none of these give empty entries.
            seen.Add((Input.GetKeyPress(Keys.Left) ? "P" : "") + (Input.GetKeyHold(Keys.Left) ? "H" : "") + (Input.GetKeyRelease(Keys.Left) ? "R" : ""));
            Input.oldKeystate = Input.keystate;
        }
        string states = string.Join(",", seen).Trim(',');
        // Trim and Replace drop the empty entries, leaving for example "PH,H,H,H,R": press and
        // hold on the first stick frame, hold alone after that, then one release.
        Assert.Matches("^PH,(H,)+R$", states.Replace(",,", ","));
        Assert.False(Input.GetKeyHold(Keys.Right));
    }

    [Fact]
    public void EnemyTurnsHostileNearThePlayerOnlyAndKeepsAPlaceBesideAPackmateOnItsSpot()
    {
        Play.Arena(2, 2);
        // The near candle is 80 pixels right of the player; the far one shares tile (7, 7) with a
        // third candle.
        Enemy near = Play.Candle(Global.player.Position + new Vector3(80, 0, 0));
        Enemy far = Play.Candle(Play.TileCentre(7, 7));
        Play.Candle(Play.TileCentre(7, 7)).Acceleration = 0;
        near.Acceleration = 0;
        far.Acceleration = 0;
        Vector2 farLook = far.LookDirection;

        Play.Steps(2);
        // After two frames the near enemy faces left toward the player, while the far one keeps
        // its look direction and has no NaN position despite sharing its spot.
        Assert.True(Vector2.Dot(near.LookDirection, new Vector2(-1, 0)) > 0.99f);
        Assert.Equal(farLook, far.LookDirection);
        Assert.False(float.IsNaN(far.Position.X));
    }

    [Fact]
    public void CameraMadeWithTheGraphicsAloneStaysAtZoomOne()
    {
        // A camera made with null graphics must stay at zoom 1 after 100 updates with an empty
        // GameTime.
        Camera camera = new Camera(null);
        for (int i = 0; i < 100; i++)
            camera.Update(new GameTime());
        Assert.Equal(1, camera.Zoom);
    }
}
