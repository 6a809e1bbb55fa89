/*
 * Registers the mace with Fisobs under a new object type and sandbox unlock. It rebuilds an
 * AbstractMace from saved position and ID, and hands out one shared set of item properties.
 */
namespace MassiveMace;

using Fisobs.Core;
using Fisobs.Items;
using Fisobs.Properties;
using Fisobs.Sandbox;
using static AbstractPhysicalObject;

internal class MaceFisob : Fisob
{
    public static readonly AbstractObjectType Mace = new("MassiveMace", true);
    public static readonly MultiplayerUnlocks.SandboxUnlockID MaceUnlock = new("MaceUnlock", true);

    private static readonly MaceProperties properties = new();

    public MaceFisob() : base(Mace)
    {
        SandboxPerformanceCost = new SandboxPerformanceCost(0.35f, 0);
        RegisterUnlock(MaceUnlock);
    }

    public override AbstractPhysicalObject Parse(World world, EntitySaveData entitySaveData, SandboxUnlock? unlock)
    {
        // Create new AbstractMace object and return it
        return new AbstractMace(world, entitySaveData.Pos, entitySaveData.ID);
    }

    public override ItemProperties Properties(PhysicalObject forObject)
    {
        // Every mace gets the same MaceProperties instance, which holds no state.
        return properties;
    }
}
