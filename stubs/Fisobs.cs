// Small working replacement for the Fisobs library: fisobs by type, their unlocks, save strings.
using System.Collections.Generic;
using System.Linq;
using Fisobs.Core;
using Fisobs.Items;
using Fisobs.Properties;
using Fisobs.Sandbox;

namespace Fisobs.Core
{
    public class EntitySaveData
    {
        public EntityID ID;
        public WorldCoordinate Pos;
    }

    public static class Content
    {
        public static readonly Dictionary<string, Fisob> Registered = new();

        public static void Register(Fisob fisob) => Registered[fisob.Type.ToString()] = fisob;

        public static string SaveToString(this AbstractPhysicalObject obj, string customData) =>
            string.Join("|", obj.ID.spawner, obj.ID.number, obj.type, obj.pos.room, obj.pos.x, obj.pos.y, customData);

        // Reads a save string back through its type's fisob; a sandbox spawn names its unlock.
        public static AbstractPhysicalObject Load(World world, string saveString, MultiplayerUnlocks.SandboxUnlockID sandboxUnlock = null)
        {
            string[] p = saveString.Split('|');
            var data = new EntitySaveData { ID = new(int.Parse(p[0]), int.Parse(p[1])), Pos = new(int.Parse(p[3]), int.Parse(p[4]), int.Parse(p[5])) };
            return Registered[p[2]].Parse(world, data, Registered[p[2]].Unlocks.FirstOrDefault(u => u.Type == sandboxUnlock));
        }
    }
}

namespace Fisobs.Items
{
    public abstract class Fisob(AbstractPhysicalObject.AbstractObjectType type)
    {
        public readonly AbstractPhysicalObject.AbstractObjectType Type = type;
        public readonly List<SandboxUnlock> Unlocks = new();
        public SandboxPerformanceCost SandboxPerformanceCost;

        public void RegisterUnlock(MultiplayerUnlocks.SandboxUnlockID type) => Unlocks.Add(new SandboxUnlock { Type = type });

        public abstract AbstractPhysicalObject Parse(World world, EntitySaveData entitySaveData, SandboxUnlock unlock);

        public abstract ItemProperties Properties(PhysicalObject forObject);
    }
}

namespace Fisobs.Sandbox
{
    public class SandboxUnlock
    {
        public MultiplayerUnlocks.SandboxUnlockID Type;
    }

    public struct SandboxPerformanceCost(float linear, float exponential)
    {
        public float Linear = linear, Exponential = exponential;
    }
}

namespace Fisobs.Properties
{
    public class ItemProperties
    {
        public virtual void Throwable(Player player, ref bool throwable) { }
        public virtual void ScavCollectScore(Scavenger scavenger, ref int score) { }
        public virtual void ScavWeaponPickupScore(Scavenger scav, ref int score) { }
        public virtual void ScavWeaponUseScore(Scavenger scav, ref int score) { }
        public virtual void Grabability(Player player, ref Player.ObjectGrabability grabability) { }
    }
}
