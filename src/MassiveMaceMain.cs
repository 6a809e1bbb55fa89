/*
 * Plugin entry point that registers the mace with Fisobs and hooks two game methods. After all
 * mods initialize, it loads the sprite atlas that Mace.InitiateSprites needs. The realize hook
 * finds unrealized objects of the mace type that are not AbstractMace and replaces each with a
 * real AbstractMace.
 */
namespace MassiveMace;

using BepInEx;
using Fisobs.Core;
using System.Security.Permissions;
using MoreSlugcats;
using Fisobs.Properties;

[BepInDependency("fisobs", BepInDependency.DependencyFlags.SoftDependency)]
[BepInDependency("Fenvilin.FenvilinLib", BepInDependency.DependencyFlags.SoftDependency)]
[BepInPlugin(GUID, Name, Version)]
public class MassiveMaceMain : BaseUnityPlugin
{
    public const string GUID = "Fenvilin.MassiveMace";
    public const string Name = "MassiveF***ingMace";
    public const string Version = "1.0.0";

    // Add hooks
    public void OnEnable()
    {
        Content.Register(new MaceFisob());
        On.RainWorld.PostModsInit += Resource;
        On.AbstractPhysicalObject.Realize += RealizeHook;
    }

    private void RealizeHook(On.AbstractPhysicalObject.orig_Realize orig, AbstractPhysicalObject self)
    {
        orig(self);
        if (self.realizedObject == null && self.type == MaceFisob.Mace && self is not AbstractMace)
        {
            AbstractMace mace = new AbstractMace(self.world, self.pos, self.ID);
            // The replacement joins the room before the old entity is removed, then is realized in
            // place.
            self.Room.AddEntity(mace);
            self.Room.entities.Remove(self);
            mace.RealizeInRoom();
        }
    }

    public void Resource(On.RainWorld.orig_PostModsInit orig, RainWorld self)
    {
        orig(self);
        Futile.atlasManager.LoadAtlas("Atlases/Massive_Fucking_Mace");
    }
}
