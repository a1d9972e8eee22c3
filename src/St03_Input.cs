/*
 * Drives a toggle puzzle: each input element cycles through input_max values and shows its value
 * as a sprite frame, color, local position or rotation, depending on mode. ToggleCheck joins the
 * values into a string and compares it with answer_text, firing clear once on a match and faild on
 * each mismatch.
 */
using UnityEngine;
using UnityEngine.Events;

public class St03_Input : MonoBehaviour
{
    [SerializeField]
    private Mode mode;
    [SerializeField]
    private GameObject[] input_objs;
    [SerializeField]
    private SpriteController[] change_sprt;
    [SerializeField]
    private SpriteController[] change_sprt_02;
    [SerializeField]
    private SpriteController[] change_sprt_03;
    [SerializeField]
    private Vector3[] change_transform;
    [SerializeField]
    private Color[] change_color;
    public string answer_text;
    /// <summary>
    /// Current value of each element, allocated in Start with one entry per input object.
    /// </summary>
    public int[] input_num { get; set; }
    public int input_max;
    public bool autocheck;
    /// <summary>
    /// Set after a correct answer. ToggleCheck then returns early, so neither event fires again,
    /// although elements can still be toggled.
    /// </summary>
    private bool clear_flg;

    [SerializeField]
    private UnityEvent clear;
    [SerializeField]
    private UnityEvent faild;

    public enum Mode
    {
        Sprite,
        Color,
        Position,
        Rotation
    }

    private void Start()
    {
        input_num = new int[input_objs.Length];
    }

    public void ToggleInput(int num)
    {
        // 100 checks the answer and 101 resets. Any other number toggles that element and wraps at
        // input_max, so with input_max 3 it goes 0, 1, 2, 0. With autocheck set, every toggle is
        // also checked.
        if (num == 100)
        {
            ToggleCheck();
            return;
        }
        else if (num == 101)
        {
            TenkeyReset();
            return;
        }
        else
        {
            if (input_num[num] == input_max - 1)
                input_num[num] = 0;
            else
                input_num[num]++;
            ToggleElement(num);
            if (autocheck)
            ToggleCheck();
        }
    }

    private void ToggleElement(int num)
    {
        // Color, Position and Rotation index their arrays by value, so they need at least
        // input_max entries. Sprite mode updates the element and its two linked sprite controllers
        // at the same index.
        switch (mode)
        {
            case Mode.Sprite:
                input_objs[num].GetComponent<SpriteController>().ChangeNum(input_num[num]);
                change_sprt_02[num].ChangeNum(input_num[num]);
                change_sprt_03[num].ChangeNum(input_num[num]);
                break;
            case Mode.Color:
                input_objs[num].GetComponent<SpriteRenderer>().color = change_color[input_num[num]];
                break;
            case Mode.Position:
                input_objs[num].transform.localPosition = change_transform[input_num[num]];
                break;
            case Mode.Rotation:
                input_objs[num].transform.localEulerAngles = change_transform[input_num[num]];
                break;
            default:
                break;
        }
    }

    public void TenkeyReset()
    {
        // Puts every value back to 0 and shows index 0. clear_flg is left unchanged.
        for (int loop = 0; loop < input_num.Length; loop++)
            input_num[loop] = 0;

        for (int loop = 0; loop < input_objs.Length; loop++)
        {
            switch (mode)
            {
                case Mode.Sprite:
                    input_objs[loop].GetComponent<SpriteController>().ChangeNum(0);
                    change_sprt_02[loop].ChangeNum(0);
                    change_sprt_03[loop].ChangeNum(0);
                    break;
                case Mode.Color:
                    input_objs[loop].GetComponent<SpriteRenderer>().color = change_color[0];
                    break;
                case Mode.Position:
                    input_objs[loop].transform.localPosition = change_transform[0];
                    break;
                case Mode.Rotation:
                    input_objs[loop].transform.localEulerAngles = change_transform[0];
                    break;
                default:
                    break;
            }
        }
    }

    public void ToggleCheck()
    {
        string answer = string.Empty;
        if (clear_flg) return;
        for (int loop = 0; loop < input_num.Length; loop++)
        {
            // Values {1, 0, 2} produce "102".
            answer += input_num[loop];
        }
        if (answer == answer_text)
        {
            for (int loop = 0; loop < input_objs.Length; loop++)
            {
                // Colliders are disabled on a correct answer so the elements can no longer be
                // tapped; objects without a Collider are skipped.
                if(input_objs [loop].GetComponent<Collider>() != null)
                input_objs[loop].GetComponent<Collider>().enabled = false;
            }
            clear.Invoke();
            clear_flg = true;
        }
        else
        {
            faild.Invoke();
        }
    }
}
