// Plain stand-in for the Futile sprite framework: an atlas is its element names; nothing renders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

public static class Futile
{
    public static FAtlasManager atlasManager = new();
}

public class FAtlasManager
{
    public readonly HashSet<string> elementNames = new();

    public void LoadAtlas(string atlasPath)
    {
        string frames = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, atlasPath + ".txt"));
        foreach (Match m in Regex.Matches(frames, "\"([^\"]+)\": \\{\"frame\"")) elementNames.Add(m.Groups[1].Value);
    }
}

public class FSprite
{
    public float x, y, rotation, anchorY, scale, scaleX;
    public FContainer container;

    /// <summary>
    /// The element name is only checked, never stored, and quadType is ignored; a Futile sprite
    /// keeps its element.
    /// </summary>
    public FSprite(string elementName, bool quadType)
    {
        if (!Futile.atlasManager.elementNames.Contains(elementName)) throw new ArgumentException("Couldn't find element named " + elementName);
    }

    public void RemoveFromContainer()
    {
        container?.children.Remove(this);
        container = null;
    }
}

public class FContainer
{
    public readonly List<FSprite> children = new();

    public void AddChild(FSprite sprite)
    {
        children.Add(sprite);
        sprite.container = this;
    }
}
