/*
 * Runs a combination input. Each element cycles through input_max states on ToggleInput and shows
 * its state as a sprite number, colour, position or rotation, depending on mode. ToggleCheck joins
 * the states into a digit string and compares it with answer_text, invoking clear once and then
 * locking, or invoking faild. The codes 100 and 101 run the check and the reset instead of
 * toggling.
 */
using UnityEngine;
using UnityEngine.Events;

public class St01_Input : MonoBehaviour {

    [SerializeField]
    private Mode mode;
	
	public enum Mode {
		Sprite,
		Color,
		Position,
		Rotation
	}

	// 切り替え要素
    [SerializeField]
    private GameObject[] input_objs = default(GameObject[]);

	// 切り替えSpriteリスト
    [SerializeField]
    private SpriteController[] change_sprt = default(SpriteController[]);

	// 切り替えTransformリスト
    [SerializeField]
    private Vector3[] change_transform = default(Vector3[]);

	// 切り替えColorリスト
    [SerializeField]
    private Color[] change_color = default(Color[]);

	// 答え
    public string answer_text;

	// 切り替え最大数
    public int input_max;

	// 自動チェック
    public bool autocheck;


	private bool clear_flg;		// クリア済み

	[SerializeField]
	private UnityEvent clear;	// クリアイベント

	[SerializeField]
	private UnityEvent faild;	// 失敗イベント


	private void Start() {
		// Sized in Start to the number of elements, so a call to ToggleInput before Start finds it
		// null.
		input_num = new int[input_objs.Length];
	}


	// 切り替え番号
    public int[] input_num {
		get; set;
    }

	// 切り替え処理
	public void ToggleInput(int num) {

		if (num == 100) {
			ToggleCheck();
			return;
		}
		else if (num == 101) {
			TenkeyReset();
			return;
		}

		// States wrap around: with input_max 4, an element cycles 0, 1, 2, 3, 0.
		if (input_num[num] == input_max-1) input_num[num] = 0;
		else input_num[num] += 1;

		ToggleElement(num);

		if (autocheck) ToggleCheck();

	} // ToggleInput

	// 切り替え要素処理
	void ToggleElement(int num) {
		// スプライト
		if (mode == Mode.Sprite) {
			input_objs[num].GetComponent<SpriteController>().ChangeNum(input_num[num]);
		}
		// 色
		else if (mode == Mode.Color) {
			// The change_color and change_transform lists are indexed by state, so they need at
			// least input_max entries.
			input_objs[num].GetComponent<SpriteRenderer>().color = change_color[ input_num[num] ];
		}
		// 位置
		else if (mode == Mode.Position) {
			input_objs[num].transform.localPosition = change_transform[ input_num[num] ];
		}
		// 回転
		else if (mode == Mode.Rotation) {
			input_objs[num].transform.localEulerAngles = change_transform[ input_num[num] ];
		}
	}

	// 切り替え初期化
	public void TenkeyReset() {

		// 切り替え番号は全部0に
		for (int i = 0; i < input_num.Length; i++) {
			input_num[i] = 0;
		}

		// 切り替え要素は全部基本の状態に
		for (int i = 0; i < input_objs.Length; i++) {
			if (mode == Mode.Sprite) input_objs[i].GetComponent<SpriteController>().ChangeNum(0);
			else if (mode == Mode.Color) input_objs[i].GetComponent<SpriteRenderer>().color = change_color[0];
			else if (mode == Mode.Position) input_objs[i].transform.localPosition = change_transform[0];
			else if (mode == Mode.Rotation) input_objs[i].transform.localEulerAngles = change_transform[0];
		}
	}
	
	// 答えとのチェック
	public void ToggleCheck() {
		if (clear_flg) return;

		// States {1, 0, 3} join without separators into "103".
		string check = string.Empty;

		for (int i = 0; i < input_num.Length; i++) {
			check += input_num[i].ToString();
		}

		if (check == answer_text) {			
			for (int i = 0; i < input_objs.Length; i++) {
				// Colliders are disabled to freeze the puzzle, and clear_flg makes clear fire only
				// once. faild fires on every mismatch, including after each press when autocheck
				// is set.
				if (input_objs[i].GetComponent<Collider>() != null)
					input_objs[i].GetComponent<Collider>().enabled = false;
			}
			clear.Invoke();
			clear_flg = true;
		}
		else {
			faild.Invoke();
		}
	}
}
