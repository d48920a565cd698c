/*
 * Shows a non-negative score as up to fourteen digit sprites, with num0 as the ones digit and
 * num13 as the highest. AddCount, MinusCount and SetCount change the stored score and pass it to
 * SetNumber. SetNumber finds the index of the leading digit and has EnableNumber hide stale
 * digits, then lay out and show digits 0 through that index. SetNum then feeds each decimal
 * character to its Number. Scores from 99999999999999 upward show fourteen nines. The digit fields
 * are filled in Start, so Start must run before any counting method is called.
 */
using UnityEngine;

public class NewNumbers : MonoBehaviour {

    /// <summary>
    /// Digit displays found by child name in Start. The index is the power of ten the digit stands
    /// for, so num0 holds the ones place and num13 the 10^13 place.
    /// </summary>
    private Number num0;
    private Number num1;
    private Number num2;
    private Number num3;
    private Number num4;
    private Number num5;
    private Number num6;
    private Number num7;
    private Number num8;
    private Number num9;
    private Number num10;
    private Number num11;
    private Number num12;
    private Number num13;

    /// <summary>
    /// Scratch position reused by Start and EnableNumber; only x is changed there, and y and z stay
    /// at zero.
    /// </summary>
    private Vector3 numPosVec;
    private int scoreItemCount;

    /// <summary>
    /// The value shown. Being unsigned, it cannot go below zero, so MinusCount clamps rather than
    /// subtracting past it.
    /// </summary>
    private ulong score;
    private int comboCount;
    private int nowCount;
    /// <summary>
    /// Leading-digit index from the previous EnableNumber call. It is compared with the new index
    /// to decide whether higher digits left over from a longer value must be hidden.
    /// </summary>
    private int beforeCount;

    /// <summary>
    /// Horizontal gap, in local units, between neighbouring digits.
    /// </summary>
    private float spaceCount = 0.9f;

    // Use this for initialization
    void Start () {
        // Each child must exist and carry a Number component; a missing child makes FindChild
        // return null and this line throws.
        num0 = transform.FindChild("Num0").GetComponent<Number>();
        num1 = transform.FindChild("Num1").GetComponent<Number>();
        num2 = transform.FindChild("Num2").GetComponent<Number>();
        num3 = transform.FindChild("Num3").GetComponent<Number>();
        num4 = transform.FindChild("Num4").GetComponent<Number>();
        num5 = transform.FindChild("Num5").GetComponent<Number>();
        num6 = transform.FindChild("Num6").GetComponent<Number>();
        num7 = transform.FindChild("Num7").GetComponent<Number>();
        num8 = transform.FindChild("Num8").GetComponent<Number>();
        num9 = transform.FindChild("Num9").GetComponent<Number>();
        num10 = transform.FindChild("Num10").GetComponent<Number>();
        num11 = transform.FindChild("Num11").GetComponent<Number>();
        num12 = transform.FindChild("Num12").GetComponent<Number>();
        num13 = transform.FindChild("Num13").GetComponent<Number>();

        // Only num0 is left visible, matching the layout EnableNumber gives a one-digit value.
        num1.GetComponent<Renderer>().enabled = false;
        num2.GetComponent<Renderer>().enabled = false;
        num3.GetComponent<Renderer>().enabled = false;
        num4.GetComponent<Renderer>().enabled = false;
        num5.GetComponent<Renderer>().enabled = false;
        num6.GetComponent<Renderer>().enabled = false;
        num7.GetComponent<Renderer>().enabled = false;
        num8.GetComponent<Renderer>().enabled = false;
        num9.GetComponent<Renderer>().enabled = false;
        num10.GetComponent<Renderer>().enabled = false;
        num11.GetComponent<Renderer>().enabled = false;
        num12.GetComponent<Renderer>().enabled = false;
        num13.GetComponent<Renderer>().enabled = false;

        // Puts num0 at the local origin, the same x that EnableNumber(0) computes, since 0.9 * (0
        // - 0) is 0.
        numPosVec.x = 0;
        numPosVec.y = 0;
        numPosVec.z = 0;
        num0.transform.localPosition = numPosVec;
    }

    public void AddCount(int num)
    {
        // The stored score is not capped; values above the fourteen-digit limit are kept here, and
        // only the display is pinned to nines by SetNumber.
        score = score + (ulong)num;
        SetNumber(score);
    }

    public void MinusCount(int num)
    {
        // For an unsigned score this only catches zero, where nothing changes and the display is
        // not redrawn.
        if(score <= 0)
        {
            return;
        }
        // Subtracting more than the score would wrap an unsigned value, so the result is clamped:
        // score 30 minus 50 gives 0, while score 30 minus 12 gives 18.
        if(score < (ulong)num)
        {
            score = 0;
        }
        else
        {
            score = score - (ulong)num;
        }
        SetNumber(score);
    }

    /// <summary>
    /// Replaces the score outright and redraws it; any ulong is accepted, with the display capped
    /// as in SetNumber.
    /// </summary>
    public void SetCount(ulong count)
    {
        score = count;
        SetNumber(score);
    }

    public ulong GetCount()
    {
        return score;
    }

    /// <summary>
    /// Public, so it can draw a value without touching score; the next AddCount, MinusCount or
    /// SetCount redraws from score again.
    /// </summary>
    public void SetNumber(ulong num)
    {
        // Fourteen nines is the widest value the fourteen digits can hold, so it and anything
        // larger draw all nines instead of being split into characters. SetNum has no case past
        // index 13.
        if(num >= 99999999999999)
        {
            num0.SetNumber(9);
            num1.SetNumber(9);
            num2.SetNumber(9);
            num3.SetNumber(9);
            num4.SetNumber(9);
            num5.SetNumber(9);
            num6.SetNumber(9);
            num7.SetNumber(9);
            num8.SetNumber(9);
            num9.SetNumber(9);
            num10.SetNumber(9);
            num11.SetNumber(9);
            num12.SetNumber(9);
            num13.SetNumber(9);

            EnableNumber(13);
            return;
        }

        // Each branch passes the index of the leading digit, one less than the digit count. For
        // example, 4075 is at least 1000 but below 10000, so index 3 is chosen.
        if (num >= 10000000000000)
        {
            EnableNumber(13);
            SetNum(13, num);
        }
        else if (num >= 1000000000000)
        {
            EnableNumber(12);
            SetNum(12, num);
        }
        else if (num >= 100000000000)
        {
            EnableNumber(11);
            SetNum(11, num);
        }
        else if (num >= 10000000000)
        {
            EnableNumber(10);
            SetNum(10, num);
        }
        else if (num >= 1000000000)
        {
            EnableNumber(9);
            SetNum(9, num);
        }
        else if (num >= 100000000)
        {
            EnableNumber(8);
            SetNum(8, num);
        }
        else if (num >= 10000000)
        {
            EnableNumber(7);
            SetNum(7, num);
        }
        else if (num >= 1000000)
        {
            EnableNumber(6);
            SetNum(6, num);
        }
        else if (num >= 100000)
        {
            EnableNumber(5);
            SetNum(5, num);
        }
        else if (num >= 10000)
        {
            EnableNumber(4) ;
            SetNum(4, num);
        }
        else if (num >= 1000)
        {
            EnableNumber(3);
            SetNum(3, num);
        }
        else if(num >= 100)
        {
            EnableNumber(2);
            SetNum(2, num);
        }
        else if(num >= 10)
        {
            EnableNumber(1);
            SetNum(1, num);
        }
        else
        {
            EnableNumber(0);
            SetNum(0, num);
        }
    }

    /// <summary>
    /// Turns num into its decimal string and assigns characters right to left, so num_k gets
    /// temp[state - k]. For state 3 and 4075, temp is "4075": num0 gets 5, num1 gets 7, num2 gets 0
    /// and num3 gets 4. state must equal the string length minus one, which SetNumber's thresholds
    /// ensure; a larger state would index past the end of temp.
    /// </summary>
    private void SetNum(int state, ulong num)
    {
        string temp = num.ToString();

        switch (state)
        {
            case 0:
                // Concatenating with string.Empty turns the char into a one-character string, so
                // int.Parse reads it as a digit from 0 to 9.
                num0.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 1:
                num0.SetNumber(int.Parse(string.Empty + temp[1]));
                num1.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 2:
                num0.SetNumber(int.Parse(string.Empty + temp[2]));
                num1.SetNumber(int.Parse(string.Empty + temp[1]));
                num2.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 3:
                num0.SetNumber(int.Parse(string.Empty + temp[3]));
                num1.SetNumber(int.Parse(string.Empty + temp[2]));
                num2.SetNumber(int.Parse(string.Empty + temp[1]));
                num3.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 4:
                num0.SetNumber(int.Parse(string.Empty + temp[4]));
                num1.SetNumber(int.Parse(string.Empty + temp[3]));
                num2.SetNumber(int.Parse(string.Empty + temp[2]));
                num3.SetNumber(int.Parse(string.Empty + temp[1]));
                num4.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 5:
                num0.SetNumber(int.Parse(string.Empty + temp[5]));
                num1.SetNumber(int.Parse(string.Empty + temp[4]));
                num2.SetNumber(int.Parse(string.Empty + temp[3]));
                num3.SetNumber(int.Parse(string.Empty + temp[2]));
                num4.SetNumber(int.Parse(string.Empty + temp[1]));
                num5.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 6:
                num0.SetNumber(int.Parse(string.Empty + temp[6]));
                num1.SetNumber(int.Parse(string.Empty + temp[5]));
                num2.SetNumber(int.Parse(string.Empty + temp[4]));
                num3.SetNumber(int.Parse(string.Empty + temp[3]));
                num4.SetNumber(int.Parse(string.Empty + temp[2]));
                num5.SetNumber(int.Parse(string.Empty + temp[1]));
                num6.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 7:
                num0.SetNumber(int.Parse(string.Empty + temp[7]));
                num1.SetNumber(int.Parse(string.Empty + temp[6]));
                num2.SetNumber(int.Parse(string.Empty + temp[5]));
                num3.SetNumber(int.Parse(string.Empty + temp[4]));
                num4.SetNumber(int.Parse(string.Empty + temp[3]));
                num5.SetNumber(int.Parse(string.Empty + temp[2]));
                num6.SetNumber(int.Parse(string.Empty + temp[1]));
                num7.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 8:
                num0.SetNumber(int.Parse(string.Empty + temp[8]));
                num1.SetNumber(int.Parse(string.Empty + temp[7]));
                num2.SetNumber(int.Parse(string.Empty + temp[6]));
                num3.SetNumber(int.Parse(string.Empty + temp[5]));
                num4.SetNumber(int.Parse(string.Empty + temp[4]));
                num5.SetNumber(int.Parse(string.Empty + temp[3]));
                num6.SetNumber(int.Parse(string.Empty + temp[2]));
                num7.SetNumber(int.Parse(string.Empty + temp[1]));
                num8.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 9:
                num0.SetNumber(int.Parse(string.Empty + temp[9]));
                num1.SetNumber(int.Parse(string.Empty + temp[8]));
                num2.SetNumber(int.Parse(string.Empty + temp[7]));
                num3.SetNumber(int.Parse(string.Empty + temp[6]));
                num4.SetNumber(int.Parse(string.Empty + temp[5]));
                num5.SetNumber(int.Parse(string.Empty + temp[4]));
                num6.SetNumber(int.Parse(string.Empty + temp[3]));
                num7.SetNumber(int.Parse(string.Empty + temp[2]));
                num8.SetNumber(int.Parse(string.Empty + temp[1]));
                num9.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 10:
                num0.SetNumber(int.Parse(string.Empty + temp[10]));
                num1.SetNumber(int.Parse(string.Empty + temp[9]));
                num2.SetNumber(int.Parse(string.Empty + temp[8]));
                num3.SetNumber(int.Parse(string.Empty + temp[7]));
                num4.SetNumber(int.Parse(string.Empty + temp[6]));
                num5.SetNumber(int.Parse(string.Empty + temp[5]));
                num6.SetNumber(int.Parse(string.Empty + temp[4]));
                num7.SetNumber(int.Parse(string.Empty + temp[3]));
                num8.SetNumber(int.Parse(string.Empty + temp[2]));
                num9.SetNumber(int.Parse(string.Empty + temp[1]));
                num10.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 11:
                num0.SetNumber(int.Parse(string.Empty + temp[11]));
                num1.SetNumber(int.Parse(string.Empty + temp[10]));
                num2.SetNumber(int.Parse(string.Empty + temp[9]));
                num3.SetNumber(int.Parse(string.Empty + temp[8]));
                num4.SetNumber(int.Parse(string.Empty + temp[7]));
                num5.SetNumber(int.Parse(string.Empty + temp[6]));
                num6.SetNumber(int.Parse(string.Empty + temp[5]));
                num7.SetNumber(int.Parse(string.Empty + temp[4]));
                num8.SetNumber(int.Parse(string.Empty + temp[3]));
                num9.SetNumber(int.Parse(string.Empty + temp[2]));
                num10.SetNumber(int.Parse(string.Empty + temp[1]));
                num11.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 12:
                num0.SetNumber(int.Parse(string.Empty + temp[12]));
                num1.SetNumber(int.Parse(string.Empty + temp[11]));
                num2.SetNumber(int.Parse(string.Empty + temp[10]));
                num3.SetNumber(int.Parse(string.Empty + temp[9]));
                num4.SetNumber(int.Parse(string.Empty + temp[8]));
                num5.SetNumber(int.Parse(string.Empty + temp[7]));
                num6.SetNumber(int.Parse(string.Empty + temp[6]));
                num7.SetNumber(int.Parse(string.Empty + temp[5]));
                num8.SetNumber(int.Parse(string.Empty + temp[4]));
                num9.SetNumber(int.Parse(string.Empty + temp[3]));
                num10.SetNumber(int.Parse(string.Empty + temp[2]));
                num11.SetNumber(int.Parse(string.Empty + temp[1]));
                num12.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
            case 13:
                num0.SetNumber(int.Parse(string.Empty + temp[13]));
                num1.SetNumber(int.Parse(string.Empty + temp[12]));
                num2.SetNumber(int.Parse(string.Empty + temp[11]));
                num3.SetNumber(int.Parse(string.Empty + temp[10]));
                num4.SetNumber(int.Parse(string.Empty + temp[9]));
                num5.SetNumber(int.Parse(string.Empty + temp[8]));
                num6.SetNumber(int.Parse(string.Empty + temp[7]));
                num7.SetNumber(int.Parse(string.Empty + temp[6]));
                num8.SetNumber(int.Parse(string.Empty + temp[5]));
                num9.SetNumber(int.Parse(string.Empty + temp[4]));
                num10.SetNumber(int.Parse(string.Empty + temp[3]));
                num11.SetNumber(int.Parse(string.Empty + temp[2]));
                num12.SetNumber(int.Parse(string.Empty + temp[1]));
                num13.SetNumber(int.Parse(string.Empty + temp[0]));
                break;
        }
    }

    /// <summary>
    /// Hides digits the new value no longer needs, records the new leading index, then places and
    /// shows digits 0 through numCount.
    /// </summary>
    private void EnableNumber(int numCount)
    {
        // When the value did not gain digits, higher digits may still be showing from before. All
        // of num1 to num13 are hidden, and the loop re-shows the needed ones; going from 5 digits
        // to 3 leaves num3 and num4 hidden. When the count grows, every previously visible digit
        // is re-shown by the loop, so this is skipped.
        if(numCount <= beforeCount)
        {
            num1.GetComponent<Renderer>().enabled = false;
            num2.GetComponent<Renderer>().enabled = false;
            num3.GetComponent<Renderer>().enabled = false;
            num4.GetComponent<Renderer>().enabled = false;
            num5.GetComponent<Renderer>().enabled = false;
            num6.GetComponent<Renderer>().enabled = false;
            num7.GetComponent<Renderer>().enabled = false;
            num8.GetComponent<Renderer>().enabled = false;
            num9.GetComponent<Renderer>().enabled = false;
            num10.GetComponent<Renderer>().enabled = false;
            num11.GetComponent<Renderer>().enabled = false;
            num12.GetComponent<Renderer>().enabled = false;
            num13.GetComponent<Renderer>().enabled = false;
        }

        // Stored before the loop so the next call compares against this layout.
        beforeCount = numCount;
        numPosVec.x = 0;
        // i runs up to and including numCount, so numCount + 1 digits are shown.
        for (int i = 0; i <= numCount; i++)
        {
            // The leading digit sits at x = 0 and lower places step right by spaceCount. For
            // numCount 3, num3 is at 0, num2 at 0.9, num1 at 1.8 and num0 at 2.7, so the value
            // grows rightward from the origin.
            numPosVec.x = spaceCount * (numCount - i);
            SetNumPos(i, numPosVec);
        }
    }

    /// <summary>
    /// Moves the digit with the given index to pos and makes it visible; an index outside 0 to 13
    /// matches no case and is ignored.
    /// </summary>
    private void SetNumPos(int numIndex, Vector3 pos)
    {
        switch(numIndex)
        {
            case 0:
                num0.transform.localPosition = pos;
                num0.GetComponent<Renderer>().enabled = true;
                break;
            case 1:
                num1.transform.localPosition = pos;
                num1.GetComponent<Renderer>().enabled = true;
                break;
            case 2:
                num2.transform.localPosition = pos;
                num2.GetComponent<Renderer>().enabled = true;
                break;
            case 3:
                num3.transform.localPosition = pos;
                num3.GetComponent<Renderer>().enabled = true;
                break;
            case 4:
                num4.transform.localPosition = pos;
                num4.GetComponent<Renderer>().enabled = true;
                break;
            case 5:
                num5.transform.localPosition = pos;
                num5.GetComponent<Renderer>().enabled = true;
                break;
            case 6:
                num6.transform.localPosition = pos;
                num6.GetComponent<Renderer>().enabled = true;
                break;
            case 7:
                num7.transform.localPosition = pos;
                num7.GetComponent<Renderer>().enabled = true;
                break;
            case 8:
                num8.transform.localPosition = pos;
                num8.GetComponent<Renderer>().enabled = true;
                break;
            case 9:
                num9.transform.localPosition = pos;
                num9.GetComponent<Renderer>().enabled = true;
                break;
            case 10:
                num10.transform.localPosition = pos;
                num10.GetComponent<Renderer>().enabled = true;
                break;
            case 11:
                num11.transform.localPosition = pos;
                num11.GetComponent<Renderer>().enabled = true;
                break;
            case 12:
                num12.transform.localPosition = pos;
                num12.GetComponent<Renderer>().enabled = true;
                break;
            case 13:
                num13.transform.localPosition = pos;
                num13.GetComponent<Renderer>().enabled = true;
                break;
        }
    }
}
