/*
 * Holds one named dialogue script as a list of entries, each with a speaker, situation, face
 * sprite, position, text, color and tags. A context-menu command writes each entry's speaker and
 * text to a .txt file named after event_name under Application.dataPath, overwriting any earlier
 * export.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// テキストイベント用設定
/// </summary>
public class TextEvent : ScriptableObject {
    //テキスト更新時の識別タグ
    public string event_name;

    //テキスト送り
    //１はテキストの会話、スキップにも使用開放設定にも使用
    public List<TextParameter> parameters = new List<TextParameter>();

    /// <summary>
    /// scriptableObjectをｔｘｔファイルとして書き出す
    /// </summary>
    [ContextMenu("TextExport")]
    public void TextExport() {
        //引数にはファイル名を指定
        //アセットのパスとファイル名＋.txtで設定すれば書き出し場所を指定できる。
        System.IO.StreamWriter sw = new System.IO.StreamWriter( UnityEngine.Application.dataPath + "/" + event_name + ".txt", false );
        // An entry whose speaker is None becomes four newlines. Any other entry becomes
        // "Speaker:", a newline, its text and a blank line, so for example Mother with "Hi" is
        // written as "Mother:\nHi\n\n".
        string export_text = string.Empty;
        for (int i = 0; i < parameters.Count; i++) {
            string _character = parameters[i].character.ToString();
            string _text = parameters[i].text;
            if (parameters[i].character == SelectCharacter.None) {
                export_text += "\n\n\n\n";
            } else {
                export_text += _character + ":\n" + _text + "\n\n";
            }
        }
        sw.WriteLine( export_text );
        sw.Flush();
        sw.Close();
    }
}

/// <summary>
/// テキストイベント設定時の枠用
/// </summary>
[System.Serializable]
public class TextParameter {
    public SelectCharacter character;
    public SelectSituation situation;
    public Sprite face;
    /// <summary>
    /// The inspector restricts text_position to 0, 1 or 2.
    /// </summary>
    [Range( 0 , 2 )]
    public int text_position;

    [TextArea( 3 , 3 )]
    public string text;

    public Color text_color = Color.white;

    public List<TextTag> tags;

}

/// <summary>
/// tagのパラメータ指定人
/// </summary>
[System.Serializable]
public class TextTag {
    public string target;
    [Tooltip( "おぱんつ" )]
    public string tag_code;
}
