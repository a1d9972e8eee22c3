/*
 * Runs a seven-slot sliding puzzle where each slot holds a sprite number and 0 marks the empty
 * slot. PuzzleMove swaps the clicked slot with the empty one and enables colliders only next to
 * the new gap, so only legal moves can be clicked. It then checks the order.
 */
using UnityEngine;
using UnityEngine.Events;

public class St05_Puzzle : MonoBehaviour {
  public SpriteController[] puzzle_sprite; //[0:霧2 1:霧1 2:変 3:白 4:緑 5:紫 6:指定なし]
  /// <summary>
  /// Indexed like puzzle_sprite, so the start order reads "0341625".
  /// </summary>
  int[] puzzle_state = new int[] { 0, 3, 4, 1, 6, 2, 5 }; //スプライト番号
  string puzzle_answer = "0321654"; //スプライトの正しい並び
  [SerializeField]
  private UnityEvent Clear;

  public void PuzzleMove(int num) {
    AudioController.Play("input_01");
    ChangeState(num);
    ChangeCollider(num);
    PuzzleCheck();
  }

  /// <summary>
  /// Copies the clicked sprite number into the slot holding 0, then empties the clicked slot. From
  /// the start, clicking slot 3 puts 1 in slot 0 and 0 in slot 3.
  /// </summary>
  void ChangeState(int num) {
    int change_num = puzzle_sprite[num].GetNowSpriteNum();
    for (int i = 0; i < puzzle_state.Length; i++) {
      if (puzzle_state[i] == 0) {
        puzzle_sprite[i].ChangeNum(change_num);
        puzzle_state[i] = change_num;
      }
    }
    puzzle_sprite[num].ChangeNum(0);
    puzzle_state[num] = 0;
  }

  void ChangeCollider(int num) {
    //いったん全部切る
    for (int i = 0; i < puzzle_sprite.Length; i++) {
        puzzle_sprite[i].GetComponent<Collider>().enabled = false;
      }
    //移動可能なスプライトに当たり判定を付ける
    switch (num) {
      case 0:
        puzzle_sprite[3].GetComponent<Collider>().enabled = true;
        break;
      case 1:
        puzzle_sprite[2].GetComponent<Collider>().enabled = true;
        puzzle_sprite[4].GetComponent<Collider>().enabled = true;
        break;
      case 2:
        puzzle_sprite[1].GetComponent<Collider>().enabled = true;
        puzzle_sprite[3].GetComponent<Collider>().enabled = true;
        puzzle_sprite[5].GetComponent<Collider>().enabled = true;
        break;
      case 3:
        puzzle_sprite[0].GetComponent<Collider>().enabled = true;
        puzzle_sprite[2].GetComponent<Collider>().enabled = true;
        puzzle_sprite[6].GetComponent<Collider>().enabled = true;
        break;
      case 4:
        puzzle_sprite[1].GetComponent<Collider>().enabled = true;
        puzzle_sprite[5].GetComponent<Collider>().enabled = true;
        break;
      case 5:
        puzzle_sprite[2].GetComponent<Collider>().enabled = true;
        puzzle_sprite[4].GetComponent<Collider>().enabled = true;
        puzzle_sprite[6].GetComponent<Collider>().enabled = true;
        break;
      case 6:
        puzzle_sprite[3].GetComponent<Collider>().enabled = true;
        puzzle_sprite[5].GetComponent<Collider>().enabled = true;
        break;
      default:
        break;
    }
  }

  void PuzzleCheck() {
    string state = string.Empty;
    for (int i = 0; i < puzzle_state.Length; i++) {
      // Each number is one digit, so the string has exactly one character per slot.
      state += puzzle_state[i];
    }
    if (puzzle_answer == state) {
      Clear.Invoke();
      for (int i = 0; i < puzzle_sprite.Length; i++) {
        puzzle_sprite[i].GetComponent<Collider>().enabled = false;
      }
    }
  }
}
