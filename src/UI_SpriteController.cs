/*
 * Does the same name-or-index sprite switching as for a SpriteRenderer, but on an NGUI UI2DSprite
 * through its sprite2D property; the toolbar uses ChangeNum to pick the location text.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UI2DSprite))]
public class UI_SpriteController : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite unity_sprite;
    public List<Sprite> sprites;
    private List<string> sprite_names = new List<string>();

    #region [Public Method]
    void Awake()
    {
        // Cached names stay aligned with the sprites by index; Change and GetNowSpriteNum compare
        // against this cache, so the first duplicate name wins.
        for (int i = 0; i < sprites.Count; i++)
        {
            sprite_names.Add(sprites[i].name);
        }
    }

    public void Change(string sprite_name)
    {
        for (int i = 0; i < sprites.Count; i++)
        {
            if (sprite_names[i] == sprite_name)
            {
                unity_sprite.sprite2D = sprites[i];
                return;
            }
        }
        Debug.Log("Error: " + sprite_name + " is not.");
    }
    public void ChangeNum(int num)
    {
        // The index goes straight into the list, so it must be within 0 to Count-1.
        unity_sprite.sprite2D = sprites[num];
    }
    public string GetNowSprite()
    {
        return unity_sprite.sprite2D.name;
    }
    public int GetNowSpriteNum()
    {
        for (int i = 0; i < sprites.Count; i++)
        {
            if (sprite_names[i] == unity_sprite.sprite2D.name)
            {
                return i;
            }
        }
        //not hit
        return -1;
    }
    #endregion
}
