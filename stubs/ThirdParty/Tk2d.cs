// Stand-in for 2D Toolkit's tk2dSprite, tk2dButton and tk2dSpriteCollectionData: they keep the
// colour, scale and sprite name set on them. Nothing is drawn; a button is tapped by the host
// sending its message to its target object (the button's own object when none is set).
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData
{
    public readonly List<string> spriteNames = new List<string>();
}

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
    public Vector3 scale = new Vector3(1, 1, 1);
    public string spriteName = "";
    tk2dSpriteCollectionData collection = new tk2dSpriteCollectionData();

    public tk2dSpriteCollectionData Collection { get { return collection; } }

    public void SetSprite(string spriteName)
    {
        if (!collection.spriteNames.Contains(spriteName)) collection.spriteNames.Add(spriteName);
        this.spriteName = spriteName;
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, int spriteId)
    {
        collection = newCollection;
        spriteName = newCollection.spriteNames[spriteId];
    }

    public string GetTextureName() { return spriteName; }
    public int GetSpriteIdByName(string name) { return collection.spriteNames.IndexOf(name); }
}

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
}
