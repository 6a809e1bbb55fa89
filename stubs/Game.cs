// Plain stand-in for the game's classes that the mod uses: no gravity, terrain or rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using RWCustom;
using UnityEngine;

public class RainWorld
{
    public void PostModsInit() => On.RainWorld.Call(this, self => { });
}

public class ExtEnum(string value)
{
    public override string ToString() => value;
}

public class AbstractPhysicalObject(World world, AbstractPhysicalObject.AbstractObjectType type, PhysicalObject realizedObject, WorldCoordinate pos, EntityID ID)
{
    public World world = world;
    public AbstractObjectType type = type;
    public PhysicalObject realizedObject = realizedObject;
    public WorldCoordinate pos = pos;
    public EntityID ID = ID;
    public AbstractRoom Room => world.rooms[pos.room];

    // Its own body realizes nothing: this stand-in knows no type.
    public virtual void Realize() => On.AbstractPhysicalObject.Call(this, self => { });

    public void RealizeInRoom()
    {
        Realize();
        realizedObject?.PlaceInRoom(Room.realizedRoom);
    }

    public class AbstractObjectType(string value, bool register) : ExtEnum(value);
}

public class MultiplayerUnlocks
{
    public class SandboxUnlockID(string value, bool register) : ExtEnum(value);
}

public class World
{
    public List<AbstractRoom> rooms = new();
}

public struct WorldCoordinate(int room, int x, int y)
{
    public int room = room, x = x, y = y;
    public IntVector2 Tile => new(x, y);
}

public struct EntityID(int spawner, int number)
{
    public int spawner = spawner, number = number;
}

public class AbstractRoom
{
    public Room realizedRoom;
    public List<AbstractPhysicalObject> entities = new();
    public void AddEntity(AbstractPhysicalObject entity) => entities.Add(entity);
}

public enum SoundID { Spear_Bounce_Off_Wall, Big_Needle_Worm_Impale_Creature }

public class Room
{
    public List<PhysicalObject> physicalObjects = new();
    public List<float> screenShakes = new();
    public List<SoundID> soundsPlayed = new();

    public Vector2 MiddleOfTile(IntVector2 tile) => new(tile.x * 20 + 10, tile.y * 20 + 10);
    public Vector2 MiddleOfTile(WorldCoordinate pos) => MiddleOfTile(pos.Tile);
    /// <summary>
    /// This and both PlaySound overloads only record: the shake amount or sound ID is appended in
    /// call order, and nothing plays or moves, unlike the game.
    /// </summary>
    public void ScreenMovement(Vector2? pos, Vector2 bump, float shake) => screenShakes.Add(shake);
    public void PlaySound(SoundID soundId, BodyChunk chunk, bool loop, float vol, float pitch) => soundsPlayed.Add(soundId);
    public void PlaySound(SoundID soundId, BodyChunk chunk) => soundsPlayed.Add(soundId);
}

public class PhysicalObject(AbstractPhysicalObject abstractPhysicalObject)
{
    public AbstractPhysicalObject abstractPhysicalObject = abstractPhysicalObject;
    public Room room;
    public BodyChunk[] bodyChunks;
    public BodyChunkConnection[] bodyChunkConnections;
    public List<Appendage> appendages = new();
    public List<Creature.Grasp> grabbedBy = new();
    public float airFriction, gravity, bounce, surfaceFriction, waterFriction, buoyancy;
    public int collisionLayer;
    public bool slatedForDeletetion;
    public BodyChunk firstChunk => bodyChunks[0];

    /// <summary>
    /// This only moves each chunk by its velocity; the game's update also applies friction, gravity
    /// and chunk connections, none of which happen here.
    /// </summary>
    public virtual void Update(bool eu)
    {
        foreach (BodyChunk chunk in bodyChunks)
        {
            chunk.lastPos = chunk.pos;
            chunk.pos += chunk.vel;
        }
    }

    public virtual void Collide(PhysicalObject otherObject, int myChunk, int otherChunk) { }

    public virtual void PlaceInRoom(Room placeRoom)
    {
        room = placeRoom;
        placeRoom.physicalObjects.Add(this);
    }

    public class Appendage
    {
        public Vector2[] segments;

        public class Pos;
    }
}

public class PlayerCarryableItem(AbstractPhysicalObject abstractPhysicalObject) : PhysicalObject(abstractPhysicalObject);

public class BodyChunk(PhysicalObject owner, int index, Vector2 pos, float rad, float mass)
{
    public int index = index;
    public Vector2 pos = pos, lastPos = pos, vel;
    public float rad = rad, mass = mass, loudness;
    public bool grabsDisableFloors;
    public IntVector2 ContactPoint;
}

public class BodyChunkConnection(BodyChunk chunk1, BodyChunk chunk2, float distance, BodyChunkConnection.Type type, float elasticity, float weightSymmetry)
{
    public enum Type { Normal }
}

public class Creature(AbstractPhysicalObject abstractCreature) : PhysicalObject(abstractCreature)
{
    public float damage, stun;
    public BodyChunk mainBodyChunk => bodyChunks[0];

    /// <summary>
    /// This adds damage and stun bonus as given and ignores source, direction, hit chunk and damage
    /// type; the game's version applies creature-specific damage resistances.
    /// </summary>
    public void Violence(BodyChunk source, Vector2? directionAndMomentum, BodyChunk hitChunk, Appendage.Pos hitAppendage, DamageType type, float damage, float stunBonus)
    {
        this.damage += damage;
        stun += stunBonus;
    }

    public enum DamageType { Blunt }

    public class Grasp
    {
        public Creature grabber;
    }
}

public class Player(AbstractPhysicalObject abstractCreature) : Creature(abstractCreature)
{
    public InputPackage[] input = new InputPackage[10];

    public struct InputPackage
    {
        public int x, y;
        public bool thrw;
    }

    public enum ObjectGrabability { OneHand, TwoHands }
}

public class Scavenger(AbstractPhysicalObject abstractCreature) : Creature(abstractCreature);

public interface IDrawable
{
    void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam);
    void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos);
}

public interface IProjectileTracer;

public class RoomCamera(Room room)
{
    public Room room = room;
    /// <summary>
    /// Only the Items layer exists, so ReturnFContainer throws KeyNotFoundException for any other
    /// name, whereas the game's camera has many layers.
    /// </summary>
    public Dictionary<string, FContainer> containers = new() { ["Items"] = new() };

    public FContainer ReturnFContainer(string layerName) => containers[layerName];

    public class SpriteLeaser
    {
        public FSprite[] sprites;

        public SpriteLeaser(IDrawable obj, RoomCamera rCam) => obj.InitiateSprites(this, rCam);

        public void CleanSpritesAndRemove()
        {
            foreach (FSprite sprite in sprites) sprite.RemoveFromContainer();
        }
    }
}

public class RoomPalette;

public class SharedPhysics
{
    public struct CollisionResult
    {
        public PhysicalObject obj;
        public BodyChunk chunk;
        public PhysicalObject.Appendage.Pos onAppendagePos;
    }

    // The first other chunk, else appendage point, that the circle moving from lastPos to pos touches.
    public static CollisionResult TraceProjectileAgainstBodyChunks(IProjectileTracer projTracer, Room room, Vector2 lastPos, ref Vector2 pos, float rad, int collisionLayer, PhysicalObject exemptObject, bool hitAppendages)
    {
        // This ignores projTracer and collisionLayer, leaves pos unchanged and returns the first
        // touch in list order; the game's version filters by collision layer and takes the nearest
        // hit.
        var others = room.physicalObjects.Where(o => o != exemptObject).ToList();
        Vector2 from = lastPos, to = pos;
        foreach (PhysicalObject obj in others)
            foreach (BodyChunk chunk in obj.bodyChunks.Where(c => Distance(from, to, c.pos) < rad + c.rad))
                return new CollisionResult { obj = obj, chunk = chunk };
        foreach (PhysicalObject obj in hitAppendages ? others : [])
            if (obj.appendages.Any(a => a.segments.Any(p => Distance(from, to, p) < rad)))
                return new CollisionResult { obj = obj, onAppendagePos = new() };
        return default;
    }

    private static float Distance(Vector2 a, Vector2 b, Vector2 p)
    {
        Vector2 ab = b - a;
        float t = ab.magnitude == 0 ? 0 : ((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / (ab.x * ab.x + ab.y * ab.y);
        return (p - (a + ab * Mathf.Lerp(0, 1, t))).magnitude;
    }
}

namespace RWCustom
{
    public struct IntVector2(int x, int y)
    {
        public int x = x, y = y;
    }

    public static class Custom
    {
        public static float AimFromOneVectorToAnother(Vector2 p1, Vector2 p2) => (float)(Math.Atan2(p2.x - p1.x, p2.y - p1.y) * 180 / Math.PI);
        public static Vector2 DirVec(Vector2 p1, Vector2 p2) => (p2 - p1) / (p2 - p1).magnitude;
        public static Vector2 PerpendicularVector(Vector2 v) => new Vector2(-v.y, v.x) / v.magnitude;
    }
}

namespace MoreSlugcats
{
    public class MoreSlugcatsEnums;
}
