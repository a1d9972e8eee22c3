/*
 * Builds a keypad whose clear and faild events only count, then enters codes with TenkeyInput.
 * Nothing should fire while fewer digits than the answer are in, a wrong code should fire faild,
 * the right one after TenkeyReset should fire clear, and a repeat should not fire clear again.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// St02_Input (and St05_Input_02, the same keypad): digits are compared once answer_text's length is in.
public class KeypadTests
{
    int clears, faileds;

    St02_Input MakeKeypad(string answer)
    {
        Engine.Reset();
        var input = new GameObject("Keypad").AddComponent<St05_Input_02>();
        input.answer_text = answer;
        var clear = new UnityEvent();
        var faild = new UnityEvent();
        clear.AddListener(() => clears++);
        faild.AddListener(() => faileds++);
        // The clear and faild events are non-public fields of St02_Input, so reflection puts the
        // counting events in before any digit is pressed.
        typeof(St02_Input).GetField("clear", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(input, clear);
        typeof(St02_Input).GetField("faild", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(input, faild);
        return input;
    }

    [Fact]
    public void RightCodeClearsOnceAndWrongCodeFails()
    {
        var input = MakeKeypad("307");
        input.TenkeyInput(3);
        input.TenkeyInput(1);
        Assert.Equal(0, clears + faileds);
        input.TenkeyInput(7);
        Assert.Equal((0, 1), (clears, faileds));

        input.TenkeyReset();
        Assert.Equal(string.Empty, input.input_text);
        input.TenkeyInput(3);
        input.TenkeyInput(0);
        input.TenkeyInput(7);
        Assert.Equal((1, 1), (clears, faileds));
        input.TenkeyReset();
        input.TenkeyInput(3);
        input.TenkeyInput(0);
        input.TenkeyInput(7);
        // Entering the right code again after it is solved leaves clears at 1.
        Assert.Equal((1, 1), (clears, faileds));
    }
}
