/*
 * Abstract form of the mace, created with the mod's object type; realizing it builds a resting
 * Mace at its tile centre unless a body already exists.
 */
namespace MassiveMace;

using Fisobs.Core;
using UnityEngine;

internal class AbstractMace : AbstractPhysicalObject
{
    public AbstractMace(World world, WorldCoordinate pos, EntityID ID) : base(world, MaceFisob.Mace, null, pos, ID)
    {
    }
    public override void Realize()
    {
        base.Realize();

        if (realizedObject == null) realizedObject = new Mace(this, Room.realizedRoom.MiddleOfTile(pos.Tile), Vector2.zero);
    }

    public override string ToString()
    {
        return this.SaveToString("");
    }
}
