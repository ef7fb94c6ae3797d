/*
 * Loads a sprite from a Resources path, giving null when none exists.
 */
using UnityEngine;

public static class ObjectLoader
{
    public static Sprite GetSpriteBySpriteHolder(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
