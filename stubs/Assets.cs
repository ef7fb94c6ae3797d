// Stand-in for Unity's asset types (TextAsset, Sprite, AudioClip, textures, Material): no art or sound, just names and values.
using System.Collections.Generic;

namespace UnityEngine;

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }
    public string text { get; }
}

public class Sprite : Object { }

public class AudioClip : Object
{
    /// <summary>
    /// Settable, defaulting to one second; Unity's length is read-only and comes from the clip's
    /// audio.
    /// </summary>
    public float length { get; set; } = 1f;
}

public class Texture : Object
{
    public int width { get; set; }
    public int height { get; set; }
}

public class RenderTexture : Texture
{
    public int depth { get; set; }
    public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
}

public class Material : Object
{
    readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
    public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
    public Color GetColor(string propertyName) => m_Colors.TryGetValue(propertyName, out var c) ? c : Color.white;
}
