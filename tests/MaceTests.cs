/*
 * Checks the MassiveMace mod against the stub host with xUnit: the static constructor enables the
 * mod once, NewMace realizes a mace at tile (3, 4) of a one-room world, and Place gives a creature
 * one chunk of radius 10 and mass 0.5 in that room. Each test makes one Update, Collide or
 * DrawSprites call and compares what the stubs recorded with worked numbers. Content.Registered
 * and Futile.atlasManager are static, so their state carries across tests.
 */
using Fisobs.Core;
using MassiveMace;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class MaceTests
{
    // The host loads the mod once, as BepInEx does.
    static MaceTests() => new MassiveMaceMain().OnEnable();

    static Mace NewMace()
    {
        var abstr = new AbstractMace(new() { rooms = [new() { realizedRoom = new() }] }, new(0, 3, 4), new(0, 1));
        abstr.RealizeInRoom();
        return (Mace)abstr.realizedObject;
    }

    static T Place<T>(T creature, Room room, float x, float y) where T : Creature
    {
        creature.bodyChunks = [new BodyChunk(creature, 0, new(x, y), 10, 0.5f)];
        creature.PlaceInRoom(room);
        return creature;
    }

    [Fact]
    public void LoadRegistersFisobWithUnlockAndCost()
    {
        var fisob = Content.Registered["MassiveMace"];
        Equal(("MaceUnlock", 0.35f, 0f), (Single(fisob.Unlocks).Type.ToString(), fisob.SandboxPerformanceCost.Linear, fisob.SandboxPerformanceCost.Exponential));
    }

    [Fact]
    public void PostModsInitLoadsAtlas()
    {
        Futile.atlasManager = new FAtlasManager();
        // A fresh atlas manager knows no element names, so creating the sprite throws until
        // PostModsInit loads the atlas.
        Throws<System.ArgumentException>(() => new FSprite("Massive Fucking Mace Mace", true));
        new RainWorld().PostModsInit();
        new FSprite("Massive Fucking Mace Mace", true);
    }

    [Fact]
    public void RealizeSwapsInMaceAtTileForMaceTypeOnly()
    {
        var world = NewMace().abstractPhysicalObject.world;
        new AbstractPhysicalObject(world, new("Rock", false), null, default, default).Realize();
        Empty(world.rooms[0].entities);
        var plain = new AbstractPhysicalObject(world, MaceFisob.Mace, null, new(0, 2, 3), new(0, 7));
        plain.Room.AddEntity(plain);
        plain.Realize();
        var mace = IsType<AbstractMace>(Single(world.rooms[0].entities));
        var realized = (Mace)mace.realizedObject;
        // Tile (2, 3) gives MiddleOfTile (2*20+10, 3*20+10) = (50, 70) for the handle; the head
        // starts 100 above it at (50, 170).
        Equal((plain.ID, plain.pos, new Vector2(50, 70), new Vector2(50, 170)), (mace.ID, mace.pos, realized.firstChunk.pos, realized.maceChunk.pos));
    }

    [Fact]
    public void SaveStringAndSandboxParseThroughFisob()
    {
        var mace = new AbstractMace(new World(), new(0, 3, 4), new(2, 9));
        foreach (var parsed in new[] { Content.Load(mace.world, mace.ToString()), Content.Load(mace.world, mace.ToString(), MaceFisob.MaceUnlock) })
            Equal((typeof(AbstractMace), mace.ID, mace.pos), (parsed.GetType(), parsed.ID, parsed.pos));
    }

    [Fact]
    public void PropertiesMakeMaceTwoHandedAndUnwanted()
    {
        var properties = Content.Registered["MassiveMace"].Properties(NewMace());
        // Starting from true, 5 and OneHand shows that each rule overwrote its value.
        var (throwable, scores, grabability) = (true, new[] { 5, 5, 5 }, Player.ObjectGrabability.OneHand);
        properties.Throwable(null, ref throwable);
        properties.ScavCollectScore(null, ref scores[0]);
        properties.ScavWeaponPickupScore(null, ref scores[1]);
        properties.ScavWeaponUseScore(null, ref scores[2]);
        properties.Grabability(null, ref grabability);
        Equal((false, Player.ObjectGrabability.TwoHands), (throwable, grabability));
        Equal([0, 0, 0], scores);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void DrawPlacesSpritesUntilDeletedOrInAnotherRoom(bool slated)
    {
        new RainWorld().PostModsInit();
        var mace = NewMace();
        var camera = new RoomCamera(mace.room);
        var leaser = new RoomCamera.SpriteLeaser(mace, camera);
        FSprite handle = leaser.sprites[1], head = leaser.sprites[0];
        mace.maceChunk.pos = new(170, 90);
        mace.DrawSprites(leaser, camera, 0.5f, new(10, 20));
        // The handle at (70, 90) less camPos (10, 20) is (60, 70). The head at (110, 120) is
        // halfway from its start (70, 190) to (170, 90), less camPos. A rotation of 90 is the
        // angle from (70, 90) to (170, 90).
        Equal((0.2f, 1.2f, 1.1f, 60f, 70f, 90f, 110f, 120f, 90f), (handle.anchorY, handle.scale, head.scaleX, handle.x, handle.y, handle.rotation, head.x, head.y, head.rotation));
        Equal([handle, head], camera.ReturnFContainer("Items").children);
        (mace.slatedForDeletetion, camera.room) = (slated, slated ? mace.room : new Room());
        mace.DrawSprites(leaser, camera, 1, default);
        Empty(camera.ReturnFContainer("Items").children);
    }

    [Theory, InlineData(true, 1.5f), InlineData(false, 0f)]
    public void SwingPushesHeadSidewaysAndPlayerBack(bool thrw, float push)
    {
        var mace = NewMace();
        var player = Place(new Player(null), mace.room, 70, 90);
        player.input[0] = new Player.InputPackage { thrw = thrw, x = 1 };
        mace.grabbedBy.Add(new Creature.Grasp { grabber = player });
        mace.Update(true);
        // With throw held, push is 1.5: the head gets 1.5, the handle gets -3 × 1.5 = -4.5, and
        // the player, with mass 0.5 from Place, gets -0.3 × 1.5 / 0.5 = -0.9. Without throw, all
        // stay zero.
        Equal((new Vector2(push, 0), new Vector2(-3 * push, 0), new Vector2(-0.3f * push / 0.5f, 0)), (mace.maceChunk.vel, mace.firstChunk.vel, player.mainBodyChunk.vel));
    }

    [Theory]
    [InlineData(1, 0, 12, 0, true)]
    [InlineData(0, -1, 0, -12, true)]
    [InlineData(1, 0, 8, 6, false)]
    [InlineData(0, 0, 12, 0, false)]
    [InlineData(-1, 0, 12, 0, false)]
    [InlineData(1, 1, 0, 12, false)]
    public void WallSlamShakesAndHalvesHeadSpeed(int contactX, int contactY, float vx, float vy, bool slams)
    {
        var mace = NewMace();
        mace.maceChunk.ContactPoint = new(contactX, contactY);
        mace.maceChunk.vel = new(vx, vy);
        mace.Update(true);
        Equal(slams ? [3f] : [], mace.room.screenShakes);
        Equal(slams ? [SoundID.Spear_Bounce_Off_Wall] : [], mace.room.soundsPlayed);
        Equal(new Vector2(vx, vy) / (slams ? 2 : 1), mace.maceChunk.vel);
    }

    [Theory]
    [InlineData(12, false, 6)]
    [InlineData(8, false, 0)]
    [InlineData(12, true, 6)]
    [InlineData(8, true, 0)]
    public void HeadHitsCreatureChunkOrAppendageButHandleDoesNot(float speed, bool appendage, float damage)
    {
        var mace = NewMace();
        // Without the appendage, the creature's chunk is at (100, 190), 30 right of the head's
        // start at (70, 190). With the appendage, the chunk is far off and only the appendage
        // point (90, 190) lies ahead.
        var creature = Place(new Creature(null), mace.room, appendage ? 500 : 100, appendage ? 500 : 190);
        creature.appendages.Add(new PhysicalObject.Appendage { segments = [new(90, 190)] });
        mace.maceChunk.vel = new(speed, 0);
        mace.Update(true);
        // At speed 12 both targets take 6 damage and 24 stun, but only a chunk hit reverses the
        // head to -6 and plays the impale sound; at speed 8 nothing happens.
        bool bounced = damage > 0 && !appendage;
        Equal((damage, damage * 4, new Vector2(bounced ? -6 : speed, 0)), (creature.damage, creature.stun, mace.maceChunk.vel));
        Equal(bounced ? [SoundID.Big_Needle_Worm_Impale_Creature] : [], mace.room.soundsPlayed);
        mace.maceChunk.vel = new(12, 0);
        // Chunk 0 is the handle, so a collision through it must add no damage.
        mace.Collide(creature, 0, 0);
        Equal(damage, creature.damage);
    }
}
