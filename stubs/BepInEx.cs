// Plain stand-in for the BepInEx plug-in loader's types that the mod uses; not BepInEx itself.
namespace BepInEx;

using System;

public class BaseUnityPlugin : UnityEngine.MonoBehaviour;

public class BepInPlugin : Attribute
{
    public BepInPlugin(string GUID, string Name, string Version) { }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class BepInDependency : Attribute
{
    public BepInDependency(string DependencyGUID, DependencyFlags Flags) { }
    public enum DependencyFlags { SoftDependency }
}
