/*
 * Shows, anchors and hides character portraits in three fixed slots (left, right, center), using
 * the setting list to map a SelectCharacter tag to a display name, sprite and last used slot.
 * CharacterShow finds the tag's entry, loads its sprite into a free slot, activates it and records
 * the slot in now_position. CharacterHide later reads those recorded values to choose which slot
 * objects to deactivate.
 */
using Act;
using System.Collections.Generic;
using UnityEngine;

public class UI_Character : MonoBehaviour {

    public UI2DSprite chara_left;
    public UI2DSprite chara_right;
    public UI2DSprite chara_center;
    public GameObject name_frame;
    public UILabel name_labels;
    public UI_SpriteController name_text;

    /// <summary>
    /// Entries are searched in list order by tag, so when tags repeat the earlier entry is found
    /// first.
    /// </summary>
    public List<Character> setting;

    [System.Serializable]
    public class Character {
        public string name;
        /// <summary>
        /// Holds a lowercase slot name ("left", "right" or "center") written by CharacterShow,
        /// while situation strings use capitalized names; CharacterHide compares against the
        /// lowercase values.
        /// </summary>
        public string now_position;
        public Sprite chara_sprite;
        public SelectCharacter tag;
    }

    public void Init() {
        name_frame.SetActive(false);
    }

    /// <summary>
    /// Situation strings are case-sensitive. When the requested slot is already shown, nothing
    /// changes for this entry and the search goes on to later entries.
    /// </summary>
    public void CharacterShow(SelectCharacter tag_name, string situation) {
        for (int i = 0; i < setting.Count; i++) {
            if (setting[i].tag == tag_name) {
                // CharacterSpot with no argument returns at once, so "None" and "TextOnly" both
                // end the search without touching any slot.
                if (situation == "None") {
                    CharacterSpot();
                    break;
                } else if (situation == "TextOnly") {
                    break;
                } else if (situation == "Left") {
                    if (!chara_left.gameObject.activeSelf) {
                        // A null sprite keeps whatever sprite the slot held before, and the slot
                        // is still activated with it.
                        if (setting[i].chara_sprite != null) {
                            chara_left.sprite2D = setting[i].chara_sprite;
                        }
                        chara_left.gameObject.SetActive(true);
                        // Recorded so that CharacterHide("left") or CharacterHide("all") can find
                        // this slot later.
                        setting[i].now_position = "left";
                        CharacterSpot(chara_left);
                        break;
                    }
                } else if (situation == "Right") {
                    if (!chara_right.gameObject.activeSelf) {
                        if (setting[i].chara_sprite != null) {
                            chara_right.sprite2D = setting[i].chara_sprite;
                        }
                        chara_right.gameObject.SetActive(true);
                        setting[i].now_position = "right";
                        CharacterSpot(chara_right);
                        break;
                    }
                } else if (situation == "Center") {
                    if (!chara_center.gameObject.activeSelf) {
                        if (setting[i].chara_sprite != null) {
                            chara_center.sprite2D = setting[i].chara_sprite;
                        }
                        chara_center.gameObject.SetActive(true);
                        setting[i].now_position = "center";
                        CharacterSpot(chara_center);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Width is read before MakePixelPerfect runs, so the anchors use that earlier width. With
    /// width 300, Left spans 0 to 300 from the parent's left edge, Right spans -300 to 0 from the
    /// right edge, and Center spans -150 to 150 around the middle. For an odd width, integer
    /// halving makes the span one pixel narrower: 301 gives -150 to 150.
    /// </summary>
    public void CharacterSetPosition(string pos) {
        if (pos == "Left") {
            int width = (int)chara_left.localSize.x;
            chara_left.MakePixelPerfect();
            chara_left.leftAnchor.relative = 0.0f;
            chara_left.rightAnchor.relative = 0.0f;
            chara_left.leftAnchor.absolute = 0;
            chara_left.rightAnchor.absolute = width;
        }else if (pos == "Right") {
            int width = (int)chara_right.localSize.x;
            chara_right.MakePixelPerfect();
            chara_right.leftAnchor.relative = 1.0f;
            chara_right.rightAnchor.relative = 1.0f;
            chara_right.leftAnchor.absolute = -1 * width;
            chara_right.rightAnchor.absolute = 0;
        } else if (pos == "Center") {
            int width = (int)chara_center.localSize.x;
            chara_center.MakePixelPerfect();
            chara_center.leftAnchor.relative = 0.5f;
            chara_center.rightAnchor.relative = 0.5f;
            chara_center.leftAnchor.absolute = -1 * (width / 2);
            chara_center.rightAnchor.absolute = width / 2;
        }
    }

    /// <summary>
    /// tag_name is a lowercase slot name or "all". A slot is deactivated if any entry's
    /// now_position names it, and now_position values are left unchanged.
    /// </summary>
    public void CharacterHide(string tag_name) {
        if (tag_name == "all" || tag_name == "left") {
            for (int i = 0; i < setting.Count; i++) {
                if (setting[i].now_position == "left") {
                    chara_left.gameObject.SetActive(false);
                }
            }
        }
        if (tag_name == "all" || tag_name == "right") {
            for (int i = 0; i < setting.Count; i++) {
                if (setting[i].now_position == "right") {
                    chara_right.gameObject.SetActive(false);
                }
            }
        }
        if (tag_name == "all" || tag_name == "center") {
            for (int i = 0; i < setting.Count; i++) {
                if (setting[i].now_position == "center") {
                    chara_center.gameObject.SetActive(false);
                }
            }
        }
    }

    public void CharacterSpot(UI2DSprite chara_sprt = null) {
        if (chara_sprt == null) {
            return;
        }
        chara_sprt.color = Color.white;
    }

    /// <summary>
    /// Returns an empty string when no entry has the tag.
    /// </summary>
    public string CharacterName(SelectCharacter tag_name) {
        for (int i = 0; i < setting.Count; i++) {
            if (setting[i].tag == tag_name) {
                return setting[i].name;
            }
        }
        return string.Empty;
    }
}
