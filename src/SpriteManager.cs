/*
 * Serves UI sprites by file name from a list filled in the inspector. SpriteFileInfo pairs a name
 * with a sprite; SpriteManager copies the list into a dictionary in Awake, and GetBlockSprite
 * looks names up there, returning null for unknown names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SpriteFileInfo
{
    public string spriteFileName = null;

    public Sprite sprite = null;

    public SpriteFileInfo(string fileName, Sprite spr)
    {
        spriteFileName = fileName;
        sprite = spr;
    }
}

public class SpriteManager : XCSingleton<SpriteManager>
{
     // 스테이지 UI 에 사용되는 스프라이트들
    public List<SpriteFileInfo> m_blockSprites = new List<SpriteFileInfo>();
    Dictionary<string, Sprite> m_blockSpritesDic = new Dictionary<string, Sprite>();

    public string blockSpritePath = "Assets/Project Assets/Sprites/";

    public Sprite GetBlockSprite(string name)
    {
        Sprite spr = null;

        if ( m_blockSpritesDic.TryGetValue(name, out spr) )
        {
            return spr;
        }

        return null;
    }

    /// <summary>
    /// The dictionary is filled only here, so lookups made before Awake find nothing.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        for(int i = 0; i < m_blockSprites.Count; ++i )
        {
            SpriteFileInfo spriteFileInfo = m_blockSprites[i];
            if (spriteFileInfo == null)
            {
                continue;
            }
            // When names repeat, the first entry wins; null list entries are skipped above.
            if ( m_blockSpritesDic.ContainsKey(spriteFileInfo.spriteFileName) == false )
            {
                m_blockSpritesDic.Add(spriteFileInfo.spriteFileName, spriteFileInfo.sprite);
            }
        }
    }
}
