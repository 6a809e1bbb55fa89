/*
 * A two-handed mace made of two linked body chunks: a light handle and a heavy head 100 units
 * away. Each Update first checks the head for a fast wall hit. It then lets a holding player swing
 * the mace with throw plus a horizontal direction. Last, it sweeps the head along its movement to
 * hit creatures. Drawing puts one sprite on each chunk, both turned along the handle-to-head line.
 */
namespace MassiveMace;

using UnityEngine;
using RWCustom;
using static SharedPhysics;

internal class Mace : PlayerCarryableItem, IDrawable, IProjectileTracer
{
    private AbstractMace Abstr { get; }
    public Mace(AbstractMace abstr, Vector2 pos, Vector2 vel) : base(abstr)
    {
        Abstr = abstr;

        // Chunk 0 is the handle (radius 5, mass 0.1) and chunk 1 is the head (radius 30, mass
        // 0.3); maceChunk and Collide rely on the head being index 1.
        bodyChunks = new BodyChunk[2];

        bodyChunks[0] = new BodyChunk(this, 0, new Vector2(0, 0), 5f, 0.1f);
        bodyChunks[1] = new BodyChunk(this, 1, new Vector2(0, 100), 30f, 0.3f);

        bodyChunkConnections = new BodyChunkConnection[1];

        // Holds the chunks about 100 units apart, the same gap PlaceInRoom uses.
        bodyChunkConnections[0] = new BodyChunkConnection(firstChunk, maceChunk, 100f, BodyChunkConnection.Type.Normal, 1, 0.75f);

        airFriction = 0.999f;
        this.gravity = 0.9f;
        this.bounce = 0.4f;
        this.surfaceFriction = 0.4f;
        this.collisionLayer = 1;
        this.waterFriction = 0.98f;
        this.buoyancy = 0.4f;

        firstChunk.loudness = 4f;
        maceChunk.loudness = 4f;

        firstChunk.grabsDisableFloors = false;
    }

    public BodyChunk maceChunk => bodyChunks[1];

    public void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette)
    {
    }

    public void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
    {
        // Index 1 is the handle sprite and index 0 the head sprite; DrawSprites and AddToContainer
        // depend on this order, and the element names come from the atlas loaded in Resource.
        sLeaser.sprites = new FSprite[2];

        sLeaser.sprites[1] = new FSprite("Massive Fucking Mace Handle", true) { anchorY = 0.2f, scale = 1.2f };
        sLeaser.sprites[0] = new FSprite("Massive Fucking Mace Mace", true) { scaleX = 1.1f };
        AddToContainer(sLeaser, rCam, null);
    }

    public virtual void AddToContainer(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, FContainer newContainer)
    {
        if (newContainer == null)
        {
            newContainer = rCam.ReturnFContainer("Items");
        }

        // Adding from the last index down puts the handle in first, so the head is drawn over it.
        for (int i = sLeaser.sprites.Length - 1; i >= 0; i--)
        {
            sLeaser.sprites[i].RemoveFromContainer();
            newContainer.AddChild(sLeaser.sprites[i]);
        }
    }

    public void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
    {
        sLeaser.sprites[1].x = Mathf.Lerp(firstChunk.lastPos.x, firstChunk.pos.x, timeStacker) - camPos.x;
        sLeaser.sprites[1].y = Mathf.Lerp(firstChunk.lastPos.y, firstChunk.pos.y, timeStacker) - camPos.y;
        // Both sprites share a rotation taken from current, not interpolated, chunk positions.
        sLeaser.sprites[1].rotation = Custom.AimFromOneVectorToAnother(firstChunk.pos, maceChunk.pos);

        sLeaser.sprites[0].x = Mathf.Lerp(maceChunk.lastPos.x, maceChunk.pos.x, timeStacker) - camPos.x;
        sLeaser.sprites[0].y = Mathf.Lerp(maceChunk.lastPos.y, maceChunk.pos.y, timeStacker) - camPos.y;
        sLeaser.sprites[0].rotation = Custom.AimFromOneVectorToAnother(firstChunk.pos, maceChunk.pos);

        if (slatedForDeletetion || room != rCam.room)
        {
            sLeaser.CleanSpritesAndRemove();
        }
    }

    public override void Update(bool eu)
    {
        base.Update(eu);

        // Shakes the screen and bounces off if it slams into a wall fast enough

        if (maceChunk.vel.magnitude > 8f)
        {
            float? slam = null;
            if (maceChunk.ContactPoint.y != 0)
            {
                // ContactPoint is -1, 0 or 1 per axis, so slam is the speed into the surface; e.g.
                // touching a floor (y = -1) while falling at vel.y = -12 gives 12. A horizontal
                // contact overwrites this.
                slam = maceChunk.vel.y * maceChunk.ContactPoint.y;
            }

            if (maceChunk.ContactPoint.x != 0)
            {
                slam = maceChunk.vel.x * maceChunk.ContactPoint.x;
            }

            // A nullable comparison is false when slam is null, so without a wall contact nothing
            // happens. Moving away from the wall gives a negative speed, which never passes.
            if (slam > 8)
            {
                // Shake grows with speed: at 12 the intensity is 3.
                room.ScreenMovement(maceChunk.pos, maceChunk.vel, maceChunk.vel.magnitude / 4f);
                room.PlaySound(SoundID.Spear_Bounce_Off_Wall, maceChunk, false, 1.5f, 0.5f);
                maceChunk.vel -= maceChunk.vel / 2f;
            }
        }

        // Allows you to swing it around basically

        if (grabbedBy.Count > 0 && grabbedBy[0].grabber is Player)
        {
            Player player = grabbedBy[0].grabber as Player;
            Player.InputPackage input = player.input[0];
            if (input.thrw && (input.x != 0 || input.y != 0))
            {
                // The push is perpendicular to the handle-to-head line, so it turns the mace
                // around its handle; e.g. input.x = 1 scales it by -1.5, the head takes the push,
                // the handle three times the opposite, and the player a recoil of 0.3 times it
                // over body mass.
                Vector2 push = Custom.PerpendicularVector(Custom.DirVec(firstChunk.pos, maceChunk.pos));
                push *= -input.x * 1.5f;
                maceChunk.vel += push;
                firstChunk.vel -= push * 3f;
                player.mainBodyChunk.vel -= push * 0.3f / player.mainBodyChunk.mass;
            }
        }

        // Allows it to hit creatures and players

        SharedPhysics.CollisionResult collisionResult = SharedPhysics.TraceProjectileAgainstBodyChunks(null, room, maceChunk.lastPos, ref maceChunk.pos, maceChunk.rad, 1, this, true);
        // Sweeping from lastPos catches a fast head that would skip past a creature between
        // frames.
        if (collisionResult.obj != null && collisionResult.obj is Creature)
        {
            if (collisionResult.chunk != null)
            {
                // Chunk hits go through Collide with the head's index; returning skips the
                // appendage case.
                Collide(collisionResult.obj, maceChunk.index, collisionResult.chunk.index);
                return;
            }

            // An appendage hit has no chunk, so damage is applied here from the head's own speed;
            // e.g. speed 10 gives damage 5 and stun 20.
            if (collisionResult.onAppendagePos != null)
            {
                float speed = maceChunk.vel.magnitude;
                if (speed > 8f)
                {
                    (collisionResult.obj as Creature).Violence(maceChunk, maceChunk.vel / 2f, null, collisionResult.onAppendagePos, Creature.DamageType.Blunt, speed / 2f, speed * 2f);
                }
            }
        }
    }

    public override void Collide(PhysicalObject otherObject, int myChunk, int otherChunk)
    {
        if (myChunk == 1)
        {
            // Uses relative speed: a head at (10,0) against a still chunk gives 10, so damage 5,
            // stun 20 and a rebound at (-5,0); handle contacts do nothing.
            float speed = (maceChunk.vel - otherObject.bodyChunks[otherChunk].vel).magnitude;
            if (speed > 8f && otherObject is Creature)
            {
                Creature creature = otherObject as Creature;
                creature.Violence(maceChunk, maceChunk.vel / 2f, creature.bodyChunks[otherChunk], null, Creature.DamageType.Blunt, speed / 2f, speed * 2f);
                maceChunk.vel = -maceChunk.vel / 2f;
                room.PlaySound(SoundID.Big_Needle_Worm_Impale_Creature, maceChunk);
            }
        }
    }

    /// <summary>
    /// Returning true lets the projectile trace accept any object and, below, any chunk.
    /// </summary>
    public virtual bool HitThisObject(PhysicalObject obj)
    {
        return true;
    }


    public virtual bool HitThisChunk(BodyChunk chunk)
    {
        return true;
    }

    public override void PlaceInRoom(Room placeRoom)
    {
        base.PlaceInRoom(placeRoom);
        // Setting lastPos equal to pos keeps the first draw and head sweep from starting at a
        // stale position.
        firstChunk.pos = placeRoom.MiddleOfTile(abstractPhysicalObject.pos);
        firstChunk.lastPos = firstChunk.pos;
        maceChunk.pos = firstChunk.pos + Vector2.up * 100f;
        maceChunk.lastPos = maceChunk.pos;
    }
}
