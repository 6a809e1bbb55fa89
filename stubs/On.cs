// Plain stand-in for MonoMod's On hooks: a hooked method runs each hook, its own body innermost.
namespace On;

using System.Linq;

public class RainWorld
{
    public delegate void orig_PostModsInit(global::RainWorld self);
    public delegate void hook_PostModsInit(orig_PostModsInit orig, global::RainWorld self);
    public static event hook_PostModsInit PostModsInit;

    internal static void Call(global::RainWorld self, orig_PostModsInit body) =>
        (PostModsInit?.GetInvocationList() ?? []).Cast<hook_PostModsInit>().Aggregate(body, (orig, hook) => s => hook(orig, s))(self);
}

public class AbstractPhysicalObject
{
    public delegate void orig_Realize(global::AbstractPhysicalObject self);
    public delegate void hook_Realize(orig_Realize orig, global::AbstractPhysicalObject self);
    public static event hook_Realize Realize;

    internal static void Call(global::AbstractPhysicalObject self, orig_Realize body) =>
        (Realize?.GetInvocationList() ?? []).Cast<hook_Realize>().Aggregate(body, (orig, hook) => s => hook(orig, s))(self);
}
