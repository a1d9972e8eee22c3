using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// テンキー。answer_textと同じ桁数が入ったら照合し、clearかfaildを呼ぶ。
/// </summary>
public class St02_Input : MonoBehaviour
{
	// 答え
	public string answer_text;

	// 入力中の数字
	public string input_text { get; set; }

	private bool clear_flg;		// クリア済み

	[SerializeField]
	private UnityEvent clear;	// クリアイベント

	[SerializeField]
	private UnityEvent faild;	// 失敗イベント

	// 数字入力
	public void TenkeyInput(int num) {
		// Once solved, further keys are ignored, so clear fires only once.
		if (clear_flg) return;

		input_text += num.ToString();

		if (input_text.Length < answer_text.Length) return;

		if (input_text == answer_text) {
			clear_flg = true;
			clear.Invoke();
		}
		else {
			faild.Invoke();
		}
	}

	// 入力初期化
	public void TenkeyReset() {
		input_text = string.Empty;
	}
}
