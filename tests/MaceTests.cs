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
        plain.Realize();
        var mace = IsType<AbstractMace>(Single(world.rooms[0].entities));
        var realized = (Mace)mace.realizedObject;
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
        var (throwable, scores, grabability) = (true, new[] { 5, 5, 5 }, Player.ObjectGrabability.OneHand);
        properties.Throwable(null, ref throwable);
        properties.ScavCollectScore(null, ref scores[0]);
        properties.ScavWeaponPickupScore(null, ref scores[1]);
        properties.ScavWeaponUseScore(null, ref scores[2]);
        properties.Grabability(null, ref grabability);
        Equal((false, Player.ObjectGrabability.TwoHands), (throwable, grabability));
        Equal([0, 0, 0], scores);
    }

}
