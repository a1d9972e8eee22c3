/*
 * Checks the text typed into a UILabel against a list of accepted answers, firing clear on a match
 * and faild otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class St03_Keyboard : MonoBehaviour
{
    public UILabel input_label;
    private string input_text;
    public string init_text;
    public string[] answer_text;

    [SerializeField]
    private UnityEvent clear;
    [SerializeField]
    private UnityEvent faild;

    public void InitInput()
    {
        input_label.text = string.Empty;
    }

    public void TextInput(string text)
    {
        if (text != null)
        {
            input_text = text.TrimEnd('\n',' ','　');
        }
    }

    public void TextCheck()
    {
        // Trims trailing newlines, spaces and full-width spaces from the label, then fires clear
        // on the first matching answer. A mismatch fires faild, restores init_text and empties the
        // UIInput value.
        input_text = input_label.text.TrimEnd('\n',' ', '　');
        for (int loop = 0; loop < answer_text.Length; loop++)
        {
            if (input_text == answer_text[loop] && clear != null)
            {
                clear.Invoke();
                return;
            }
        }
        if (faild != null)
        {
            faild.Invoke();
            input_label.text = init_text;
            input_label.GetComponent<UIInput>().value = string.Empty;
        }
    }
}
