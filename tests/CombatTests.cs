/*
 * Combat tests drive the shared game frame by frame through Play. Each builds a walled arena, puts
 * still enemies, walls or boxes beside the player, swings by pressing A, and checks health, weapon
 * durability, pickups and bomb blasts. Tests in the "Game" collection share one game, so each
 * rebuilds its scene first.
 */
using System.Linq;
using System.Reflection;
using LudumDare28;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public class CombatTests
{
    /// <summary>
    /// A candle enemy set to zero acceleration, so hits are checked where it was placed.
    /// </summary>
    static Enemy Still(Vector3 position)
    {
        Enemy enemy = Play.Candle(position);
        enemy.Acceleration = 0;
        return enemy;
    }

    /// <summary>
    /// Faces right, taps A for one frame, then waits 20 more frames for the swing to land.
    /// </summary>
    static void Swing()
    {
        Global.player.LookDirection = new Vector2(1, 0);
        Play.Press(Buttons.A);
        Play.Steps(20);
    }

    [Fact]
    public void SwingHurtsWhatItHitsCostsDurabilityOncePerSwingAndBreaksTheWeapon()
    {
        GameScene scene = Play.Arena(3, 4);
        Weapon knife = Global.player.Weapon;
        // 32 pixels right of the player's tile centre, inside the swing's reach.
        Enemy first = Still(Play.TileCentre(3, 4) + new Vector3(32, 0, 0));
        // A second enemy copied from one made directly from the WAXIO sprite. It is expected to
        // lose the knife's dig power on top of its attack damage.
        Enemy second = new Enemy(new Enemy(10, 1, Global.spriteManager.Get("WAXIO"), true));
        scene.SpawnEntity(second, Play.TileCentre(3, 4) + new Vector3(36, 0, 0));
        second.Acceleration = 0;
        Swing();
        Assert.Equal(10 - knife.AttackDamage, first.Health);
        Assert.Equal(10 - knife.AttackDamage - knife.DigPower, second.Health);
        // Hitting two enemies costs durability only once: 97 here and 94 after the next swing
        // means 3 per swing.
        Assert.Equal(97, knife.Durability);

        first.Delete();
        second.Delete();
        // A hurtable wall one tile to the right of the player at tile (3, 4).
        Wall wall = new Wall(4, 4, scene, Constants.wallHealth);
        scene.SpawnEntity(wall);
        Swing();
        Assert.Equal(Constants.wallHealth - knife.DigPower, wall.Health);
        Assert.Equal(94, knife.Durability);

        // With 3 durability left, one swing uses it up. The weapon breaks and the player is then
        // expected to deal 1 damage.
        knife.Durability = 3;
        Swing();
        Assert.True(knife.IsBroken);
        Assert.Equal(1, Global.player.Damage);
    }

    [Fact]
    public void HealsRepairsAndRefinesArePickedUp()
    {
        GameScene scene = Play.Arena(4, 4);
        Player player = Global.player;
        Weapon weapon = player.Weapon;

        player.Health = 1;
        // Destroying eight one-health walls beside the player is expected to drop between one and
        // seven heals, given the seed that Arena sets.
        for (int i = 0; i < 8; i++)
            new Wall(5, 4, scene, 1).Destroy();
        int heals = scene.Entities.OfType<HealCollectible>().Count();
        Assert.InRange(heals, 1, 7);
        Play.Steps(60);
        // Each heal picked up within 60 frames adds one health.
        Assert.Equal(1 + heals, player.Health);

        player.Health = player.MaxHealth;
        // At full health, picking up a heal must not push health past the maximum.
        scene.SpawnEntity(new HealCollectible(), player.Position + new Vector3(20, 0, 0));
        Play.Steps(60);
        Assert.Equal(player.MaxHealth, player.Health);

        weapon.Durability = 40;
        Breakable box = new Breakable(new WeaponRepairCollectible());
        scene.SpawnEntity(box, Play.TileCentre(5, 4));
        Swing();
        Assert.False(box.Alive);
        Play.Steps(60);
        // 40, minus 3 for the swing that breaks the box, plus the repair amount.
        Assert.Equal(40 - 3 + Constants.repairItemAmount, weapon.Durability);

        int damage = weapon.AttackDamage, dig = weapon.DigPower;
        weapon.Durability = 50;
        // A wall built with both extra flags set. Breaking it is expected to raise the weapon to
        // level 2 with +1 damage, +1 dig and full durability.
        scene.SpawnEntity(new Wall(5, 4, scene, 1, true, true));
        Swing();
        Play.Steps(60);
        Assert.Equal(2, weapon.Level);
        Assert.Equal(damage + 1, weapon.AttackDamage);
        Assert.Equal(dig + 1, weapon.DigPower);
        Assert.Equal(100, weapon.Durability);
        Assert.False(Hud<bool>("_weaponWasBroken"));
        Assert.True(Hud<float>("_levelUpTimer") > 0);

        Play.Steps(200);
        weapon.Durability = 0;
        Play.Step();
        Assert.True(weapon.IsBroken);
        // Refining a broken weapon is expected to restore it at the same level with full
        // durability, and the HUD notes that it had been broken.
        scene.SpawnEntity(new Wall(5, 4, scene, 1, true, true));
        Swing();
        Play.Steps(60);
        Assert.False(weapon.IsBroken);
        Assert.Equal(2, weapon.Level);
        Assert.Equal(100, weapon.Durability);
        Assert.True(Hud<bool>("_weaponWasBroken"));
    }

    // The HUD's level-up text: its timer, and whether it says the weapon was restored
    static T Hud<T>(string field)
    {
        // Reads a private GameHUD instance field from the current HUD by reflection. If the field
        // is renamed, GetField returns null and this line throws.
        return (T)typeof(GameHUD).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Global.currentHUD);
    }

    [Fact]
    public void HitBombExplodesAfterItsTimerHurtingActorsAndWallsWithinOneTile()
    {
        GameScene scene = Play.Arena(1, 8);
        Bomb bomb = new Bomb(false);
        scene.SpawnEntity(bomb, Play.TileCentre(5, 1));
        Enemy near = Still(Play.TileCentre(6, 2));
        Enemy far = Still(Play.TileCentre(8, 5));
        // The wall sits one tile left of the bomb and is expected to be destroyed by the blast.
        Wall wall = new Wall(4, 1, scene, Constants.wallHealth);
        scene.SpawnEntity(wall);

        // Hurting the bomb arms its timer: it must still be alive after 100 frames and gone by
        // 125.
        bomb.Hurt(0, Vector3.Zero);
        Play.Steps(100);
        Assert.True(bomb.Alive);
        Play.Steps(25);
        Assert.False(bomb.Alive);
        // The near enemy at tile (6, 2), one tile diagonal from the bomb at (5, 1), loses bomb
        // damage; the far one at (8, 5) keeps 10.
        Assert.Equal(10 - Constants.bombDamage, near.Health);
        Assert.Equal(10, far.Health);
        Assert.False(wall.Alive);
        // Only the unhurtable border walls remain. 2 × (width + height) − 4 counts each border
        // tile once; a 10 by 8 map gives 32.
        Assert.Equal(2 * (Constants.mapWidth + Constants.mapHeight) - 4, scene.Entities.OfType<Wall>().Count(w => !w.IsHurtable && w.Alive));
    }
}
