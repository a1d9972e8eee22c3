/*
 * Shows dialogue text on NGUI labels, either character by character or all at once. TextRebuild
 * first turns each tag of a TextParameter into inline markup or a gimmic name. TextLineSplit cuts
 * the result into lines, and TextScroll writes each line with a per-character delay that [w]
 * markup can change. text_completed and the stored coroutine are shared by both show methods:
 * skipping sets completion and stops the running scroll. text_gimmic holds the last bracketless
 * tag code, which the managers' TapBtnAction switches read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UI_Text : MonoBehaviour
{
    public UILabel text_labels;
    private float default_wait = 0.01f;

    /// <summary>
    /// False while a scroll runs; TextScroll stops writing as soon as it turns true.
    /// </summary>
    public bool text_completed = true;
    
    public string text_gimmic
    {
        get;
        set;
    }

    public TextEvent now_event
    {
        get;
        set;
    }

    public IEnumerator coroutine
    {
        get;
        set;
    }

    #region [Method]
    public IEnumerator TextScrollShow(UILabel label, TextEvent text_event, int text_num)
    {
        // Cleared first so a gimmic from earlier text cannot carry over into this text.
        text_gimmic = string.Empty;
        string rebuild_text = TextRebuild(text_event.parameters[text_num]);

        List<string> temp_text = TextLineSplit(rebuild_text);
        label.text = string.Empty;
        text_completed = false;

        //コルーチンのスタック回避
        StopScroll();

        for (int i = 0; i < temp_text.Count; i++)
        {
            #region [ScrollBehaviour]
            coroutine = TextScroll(label, temp_text[i]);
            yield return StartCoroutine(coroutine);

            if (i != temp_text.Count - 1)
            {
                label.text += "\n";
            }
            #endregion
        }

        text_completed = true;
    }

    public void TextSkipShow(UILabel label, TextEvent text_event, int text_num)
    {
        text_gimmic = string.Empty;
        // skip drops the [w] wait markup, which has no use when everything is shown at once.
        string rebuild_text = TextRebuild(text_event.parameters[text_num], true);

        #region [Scroll_conversion]
        label.text = string.Empty;
        text_completed = false;
        StopScroll();
        label.text = rebuild_text;
        text_completed = true;
        #endregion
    }

    public void StopScroll()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
    }
    #endregion
    #region [Original Method]
    string TextRebuild(TextParameter param, bool skip = false)
    {
        string rebuild_text = param.text;

        #region [substance]
        string tag_target = string.Empty;
        string target_chunk = string.Empty;
        List<string> split_list = new List<string>();
        List<string> rebuild_list = new List<string>();
        #endregion

        for (int i = 0; i < param.tags.Count; i++)
        {
            #region [Extracting a tag and rebuilding];
            //対象部分が複数ある時の処理
            if (param.tags[i].target.Contains("/"))
            {
                // A target written as word/phrase marks only the word inside the phrase; e.g.
                // red/the red box with code [ff0000] rebuilds the phrase as the [ff0000]red[-]
                // box.
                int idx = param.tags[i].target.IndexOf("/");
                tag_target = param.tags[i].target.Substring(0, idx);
                target_chunk = param.tags[i].target.Substring(idx + 1);
            }
            else
            {
                tag_target = param.tags[i].target;
                target_chunk = param.tags[i].target;
            }

            //スクロール遅延
            if (!param.tags[i].tag_code.Contains("["))
            {
                // A code with no bracket is not markup: it becomes text_gimmic and leaves the text
                // unchanged; with several such codes, the last one wins.
                text_gimmic = param.tags[i].tag_code;
                continue;
            }
            else if (param.tags[i].tag_code.Contains("[w"))
            {
                if (skip) continue;

                // Wait markup is closed with [/w] so TextScroll can restore the default delay.
                string add_text = tag_target.Insert(0, param.tags[i].tag_code);
                add_text = add_text.Insert(
                    add_text.Length,
                    "[/w]"
                );
                split_list.Add(target_chunk);
                rebuild_list.Add(target_chunk.Replace(tag_target, add_text));
            }
            else
            {
                // Any other bracketed code is closed with [-], NGUI's closing mark.
                string add_text = tag_target.Insert(0, param.tags[i].tag_code);
                add_text = add_text.Insert(
                    add_text.Length,
                    "[-]"
                );
                split_list.Add(target_chunk);
                rebuild_list.Add(target_chunk.Replace(tag_target, add_text));
            }
            #endregion
        }

        #region [字句抽出して再構成]
        for (int i = 0; i < rebuild_list.Count; i++)
        {
            if (rebuild_list.Count == 0) continue;

            // string.Replace changes every occurrence of the phrase in the text, not just the
            // first.
            rebuild_text = rebuild_text.Replace(
                                split_list[i],
                                rebuild_list[i]
                            );
        }
        #endregion

        return rebuild_text;
    }

    private List<string> TextLineSplit(string sprit_text)
    {
        List<string> split_list = new List<string>();

        #region [loop]
        // e.g. a\nb gives a and b; text ending in a newline leaves an empty last line.
        while (sprit_text.IndexOf(
                    "\n") != -1)
        {
            int idx = sprit_text.IndexOf("\n");

            split_list.Add(sprit_text.Substring(0, idx));
            sprit_text = sprit_text.Remove(0, idx + 1);
        }
        #endregion

        split_list.Add(sprit_text);

        return split_list;
    }

    IEnumerator TextScroll(UILabel label, string scroll_text)
    {
        float wait_time = default_wait;

        for (int i = 0; i < scroll_text.Length; i++)
        {
            #region [loop]
            // Set by TextSkipShow, this ends the scroll early.
            if (text_completed) break;

            //tag skip or wait time set; a "[" with no "]" after it is written as a character
            if (scroll_text[i] == '[' && scroll_text.IndexOf("]", i) != -1)
            {
                string close_find = scroll_text.Remove(0, i);
                string tag_set = close_find.Substring(0,
                                close_find.IndexOf("]") + 1);
                // tag_set is the whole bracket group; moving i onto its last character lets the
                // loop resume after the closing bracket.
                i += tag_set.Length - 1;

                if (tag_set.Contains(
                            "[w"))
                {
                    // Digits and dots are kept, so [w0.05] sets 0.05 seconds; a failed parse, as
                    // with [w], sets 0 and removes the delay.
                    var reg = new Regex("[^0-9.]");
                    float.TryParse(
                        reg.Replace(tag_set, string.Empty),
                        out wait_time);
                }
                else if (tag_set.Contains(
                            "[/w"))
                {
                    wait_time = default_wait;
                }
                else
                {
                    // Other markup is written whole and without a delay, so the label never shows
                    // half a tag.
                    label.text += tag_set;
                }
            }
            else
            {
                label.text += scroll_text[i];
                // Each visible character costs one wait, e.g. 10 characters at the default take
                // about 0.1 seconds.
                yield return new WaitForSeconds(wait_time);
            }
            #endregion
        }
    }
    #endregion
}
