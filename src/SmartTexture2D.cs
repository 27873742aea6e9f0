using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// A simple wrapper for Texture2D, allowing us to test scalable texturing. If we want textures to react to the quality setting by picking certain quality textures, all Texture2D's will be made into SmartTexture2Ds.
/// </summary>
[Serializable]
public class SmartTexture2D
{
    private const string SDSuffix = "-sd";
    private static int m_LoadedTextures;

    private Texture2D m_BaseTex;
    public string m_TexturePath;
    public float SizeMultiplier = 1.0f;

    public SmartTexture2D()
    {

    }

    public SmartTexture2D(string texturePath)
    {
        m_TexturePath = texturePath;
    }

    /// Returns the loaded texture.
    public Texture2D Texture
    {
        get
        {
            // Loads on first access, and again after Unload clears the texture.
            if (m_BaseTex == null)
            {
                LoadTexture();
            }
            return m_BaseTex;
        }
    }

    /// Loads the texture. m_TexturePath needs to be filled in somehow (usually from Inspector).
    public void LoadTexture()
    {
        var textureData = (Texture2D)null;

        if (QualitySettings.GetQualityLevel() == 0)
        {
            // At the lowest quality level the "-sd" version is tried first, falling back to the
            // full path if none exists.
            textureData = Resources.Load(m_TexturePath + SDSuffix, typeof(Texture2D)) as Texture2D;
        }

        if (textureData == null)
        {
            textureData = Resources.Load(m_TexturePath, typeof(Texture2D)) as Texture2D;
            SizeMultiplier = 1.0f;
        }
        else
        {
            // The "-sd" texture is drawn at twice its size; a full-resolution reload sets 1.0 again.
            SizeMultiplier = 2.0f;
        }

        m_BaseTex = textureData;
        // Counts loads across all instances; Unload decrements it only when a texture is held.
        m_LoadedTextures++;
    }

    public void Unload()
    {
        if (m_BaseTex != null)
        {
            --m_LoadedTextures;
            Resources.UnloadAsset(m_BaseTex);
            m_BaseTex = null;
        }
    }
}
