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
}
