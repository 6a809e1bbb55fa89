/*
 * Makes the mace unthrowable and two-handed for players, and gives scavengers a zero score for
 * collecting, picking up or using it.
 */
namespace MassiveMace;

using Fisobs.Properties;

internal class MaceProperties : ItemProperties
{
    public override void Throwable(Player player, ref bool throwable)
    {
        // Keeps throw input free for the swing handled in Mace.Update.
        throwable = false;
    }

    // For scavengers

    public override void ScavCollectScore(Scavenger scavenger, ref int score)
    {
        score = 0;
    }

    public override void ScavWeaponPickupScore(Scavenger scav, ref int score)
    {
        score = 0;
    }

    public override void ScavWeaponUseScore(Scavenger scav, ref int score)
    {
        score = 0;
    }

    public override void Grabability(Player player, ref Player.ObjectGrabability grabability)
    {
        grabability = Player.ObjectGrabability.TwoHands;
    }
}
