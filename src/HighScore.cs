/*
 * Shows an unsigned score on fourteen child digit objects and keeps the real total in a ulong
 * field. Start looks up and caches the fourteen Number components by child name. AddScore and
 * SetScore change the stored total and pass it to SetNumber, which clears the unused high digits,
 * works out the digit count and hands the writing to SetNum. Start must run before any score call,
 * since SetNum writes through the cached fields, which are null until then. GetScore reads back
 * the stored total, which can be larger than the display can show.
 */
using UnityEngine;

/// <summary>
/// Fourteen-digit score display. num0 is the ones digit and num13 the highest.
/// </summary>
public class HighScore : MonoBehaviour {
    /// <summary>
    /// Filled only in Start and never reassigned; num_k shows the digit worth ten to the power k.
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
    /// The true total, not clamped to the display. No digit is written until the first AddScore,
    /// SetScore or SetNumber call.
    /// </summary>
    private ulong score = 0;
	// Use this for initialization
	void Start () {
        // All fourteen children Num0 to Num13 must exist; a missing one makes GetComponent throw
        // here.
        num0 = transform.FindChild("Num0").GetComponent<Number>();
        // Each child is found by its exact name, so the object named NumK must be the one meant to
        // show the K-th digit from the right, or the digits come out in the wrong places.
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
    }

    /// <summary>
    /// The int is cast to ulong in unchecked arithmetic, so a negative num wraps and in effect
    /// subtracts: 100 plus -30 gives 70. Going below zero wraps to a huge value, which shows as all
    /// nines.
    /// </summary>
    public void AddScore(int num) {
        // Adding past the ulong maximum wraps the same way, back to a small total.
        score += (ulong)num;
        // Each call rewrites all fourteen digit objects. The ones within the score's length are
        // written by SetNum or by the cap branch, and the ones above it by the zeroing loop in
        // SetNumber.
        SetNumber(score);
    }

    /// <summary>
    /// Replaces the total instead of adding to it. SetScore(0) stores 0, zeroes Num1 to Num13 and
    /// takes the else branch in SetNumber, so all fourteen digits show 0.
    /// </summary>
    public void SetScore(ulong num) {
        score = num;
        SetNumber(score);
    }

    /// <summary>
    /// Returns the stored total, which can exceed the fourteen nines shown once the cap is reached.
    /// </summary>
    public ulong GetScore() {
        return score;
    }

    /// <summary>
    /// Picks state as the digit count minus one and lets SetNum place the digits. For example, 305
    /// has three digits, so state is 2.
    /// </summary>
    public void SetNumber(ulong num) {
        // Digits above num's length go back to 0, so a smaller score keeps no old digits.
        for (int i = num.ToString().Length; i < 14; i++)
            transform.FindChild("Num" + i).GetComponent<Number>().SetNumber(0);
        // Fourteen nines is the display cap. This value and anything above it show all nines,
        // while the stored score keeps its real value.
        if (num >= 99999999999999) {
            // For values at or above the cap, ToString gives at least fourteen characters, so the
            // zeroing loop above does nothing and this branch writes every digit itself. It also
            // keeps fifteen-digit and longer totals, such as 123456789012345, away from SetNum,
            // whose largest case reads only fourteen characters.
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
        } else if (num >= 10000000000000) {
            // Each threshold is the smallest number with that many digits, so the first one num
            // reaches gives its length. 10000000000000 is a one followed by thirteen zeros, which
            // is fourteen digits, hence state 13.
            SetNum(13, num);
        } else if (num >= 1000000000000) {
            SetNum(12, num);
        } else if (num >= 100000000000) {
            SetNum(11, num);
        } else if (num >= 10000000000) {
            SetNum(10, num);
        } else if (num >= 1000000000) {
            SetNum(9, num);
        } else if (num >= 100000000) {
            SetNum(8, num);
        } else if (num >= 10000000) {
            SetNum(7, num);
        } else if (num >= 1000000) {
            SetNum(6, num);
        } else if (num >= 100000) {
            SetNum(5, num);
        } else if (num >= 10000) {
            SetNum(4, num);
        } else if (num >= 1000) {
            // For example, 4521 fails every test above this one and stops here with state 3, so
            // SetNum fills num0 to num3 with 1, 2, 5 and 4.
            SetNum(3, num);
        } else if (num >= 100) {
            SetNum(2, num);
        } else if (num >= 10) {
            SetNum(1, num);
        } else {
            // Values 0 to 9 land here; 0 gives state 0 and writes 0 to num0.
            SetNum(0, num);
        }
    }

    /// <summary>
    /// state must be the digit count of num minus one. A larger state indexes past the string and
    /// throws, and a smaller one shows the wrong digits. Digit i counted from the right goes to
    /// num_i: for 305 that is num0 = 5, num1 = 0, num2 = 3. Digit objects above num's length are
    /// not touched here; SetNumber sets them to 0.
    /// </summary>
    private void SetNum(int state, ulong num) {
        // An unsigned ToString gives plain digits with no sign, so each character is one digit.
        string score = num.ToString();
        // A state outside 0 to 13 matches no case and writes nothing; SetNumber only passes values
        // in that range.
        switch (state) {
            case 0:
                // Prepending string.Empty turns the single char into a string that int.Parse
                // accepts.
                num0.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            // score[0] is the leftmost, highest digit, so it goes to the num whose index equals
            // state, and score[state] goes to num0. For 47, state 1 gives num0 = 7 and num1 = 4.
            case 1:
                num0.SetNumber(int.Parse(string.Empty + score[1]));
                num1.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 2:
                num0.SetNumber(int.Parse(string.Empty + score[2]));
                num1.SetNumber(int.Parse(string.Empty + score[1]));
                num2.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 3:
                num0.SetNumber(int.Parse(string.Empty + score[3]));
                num1.SetNumber(int.Parse(string.Empty + score[2]));
                num2.SetNumber(int.Parse(string.Empty + score[1]));
                num3.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 4:
                num0.SetNumber(int.Parse(string.Empty + score[4]));
                num1.SetNumber(int.Parse(string.Empty + score[3]));
                num2.SetNumber(int.Parse(string.Empty + score[2]));
                num3.SetNumber(int.Parse(string.Empty + score[1]));
                num4.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 5:
                num0.SetNumber(int.Parse(string.Empty + score[5]));
                num1.SetNumber(int.Parse(string.Empty + score[4]));
                num2.SetNumber(int.Parse(string.Empty + score[3]));
                num3.SetNumber(int.Parse(string.Empty + score[2]));
                num4.SetNumber(int.Parse(string.Empty + score[1]));
                num5.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 6:
                num0.SetNumber(int.Parse(string.Empty + score[6]));
                num1.SetNumber(int.Parse(string.Empty + score[5]));
                num2.SetNumber(int.Parse(string.Empty + score[4]));
                num3.SetNumber(int.Parse(string.Empty + score[3]));
                num4.SetNumber(int.Parse(string.Empty + score[2]));
                num5.SetNumber(int.Parse(string.Empty + score[1]));
                num6.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 7:
                num0.SetNumber(int.Parse(string.Empty + score[7]));
                num1.SetNumber(int.Parse(string.Empty + score[6]));
                num2.SetNumber(int.Parse(string.Empty + score[5]));
                num3.SetNumber(int.Parse(string.Empty + score[4]));
                num4.SetNumber(int.Parse(string.Empty + score[3]));
                num5.SetNumber(int.Parse(string.Empty + score[2]));
                num6.SetNumber(int.Parse(string.Empty + score[1]));
                num7.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 8:
                num0.SetNumber(int.Parse(string.Empty + score[8]));
                num1.SetNumber(int.Parse(string.Empty + score[7]));
                num2.SetNumber(int.Parse(string.Empty + score[6]));
                num3.SetNumber(int.Parse(string.Empty + score[5]));
                num4.SetNumber(int.Parse(string.Empty + score[4]));
                num5.SetNumber(int.Parse(string.Empty + score[3]));
                num6.SetNumber(int.Parse(string.Empty + score[2]));
                num7.SetNumber(int.Parse(string.Empty + score[1]));
                num8.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 9:
                num0.SetNumber(int.Parse(string.Empty + score[9]));
                num1.SetNumber(int.Parse(string.Empty + score[8]));
                num2.SetNumber(int.Parse(string.Empty + score[7]));
                num3.SetNumber(int.Parse(string.Empty + score[6]));
                num4.SetNumber(int.Parse(string.Empty + score[5]));
                num5.SetNumber(int.Parse(string.Empty + score[4]));
                num6.SetNumber(int.Parse(string.Empty + score[3]));
                num7.SetNumber(int.Parse(string.Empty + score[2]));
                num8.SetNumber(int.Parse(string.Empty + score[1]));
                num9.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 10:
                num0.SetNumber(int.Parse(string.Empty + score[10]));
                num1.SetNumber(int.Parse(string.Empty + score[9]));
                num2.SetNumber(int.Parse(string.Empty + score[8]));
                num3.SetNumber(int.Parse(string.Empty + score[7]));
                num4.SetNumber(int.Parse(string.Empty + score[6]));
                num5.SetNumber(int.Parse(string.Empty + score[5]));
                num6.SetNumber(int.Parse(string.Empty + score[4]));
                num7.SetNumber(int.Parse(string.Empty + score[3]));
                num8.SetNumber(int.Parse(string.Empty + score[2]));
                num9.SetNumber(int.Parse(string.Empty + score[1]));
                num10.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 11:
                num0.SetNumber(int.Parse(string.Empty + score[11]));
                num1.SetNumber(int.Parse(string.Empty + score[10]));
                num2.SetNumber(int.Parse(string.Empty + score[9]));
                num3.SetNumber(int.Parse(string.Empty + score[8]));
                num4.SetNumber(int.Parse(string.Empty + score[7]));
                num5.SetNumber(int.Parse(string.Empty + score[6]));
                num6.SetNumber(int.Parse(string.Empty + score[5]));
                num7.SetNumber(int.Parse(string.Empty + score[4]));
                num8.SetNumber(int.Parse(string.Empty + score[3]));
                num9.SetNumber(int.Parse(string.Empty + score[2]));
                num10.SetNumber(int.Parse(string.Empty + score[1]));
                num11.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            case 12:
                num0.SetNumber(int.Parse(string.Empty + score[12]));
                num1.SetNumber(int.Parse(string.Empty + score[11]));
                num2.SetNumber(int.Parse(string.Empty + score[10]));
                num3.SetNumber(int.Parse(string.Empty + score[9]));
                num4.SetNumber(int.Parse(string.Empty + score[8]));
                num5.SetNumber(int.Parse(string.Empty + score[7]));
                num6.SetNumber(int.Parse(string.Empty + score[6]));
                num7.SetNumber(int.Parse(string.Empty + score[5]));
                num8.SetNumber(int.Parse(string.Empty + score[4]));
                num9.SetNumber(int.Parse(string.Empty + score[3]));
                num10.SetNumber(int.Parse(string.Empty + score[2]));
                num11.SetNumber(int.Parse(string.Empty + score[1]));
                num12.SetNumber(int.Parse(string.Empty + score[0]));
                break;
            // Full width. For 10000000000000, score[0] is 1 and goes to num13, and the thirteen
            // zeros after it fill num12 down to num0.
            case 13:
                num0.SetNumber(int.Parse(string.Empty + score[13]));
                num1.SetNumber(int.Parse(string.Empty + score[12]));
                num2.SetNumber(int.Parse(string.Empty + score[11]));
                num3.SetNumber(int.Parse(string.Empty + score[10]));
                num4.SetNumber(int.Parse(string.Empty + score[9]));
                num5.SetNumber(int.Parse(string.Empty + score[8]));
                num6.SetNumber(int.Parse(string.Empty + score[7]));
                num7.SetNumber(int.Parse(string.Empty + score[6]));
                num8.SetNumber(int.Parse(string.Empty + score[5]));
                num9.SetNumber(int.Parse(string.Empty + score[4]));
                num10.SetNumber(int.Parse(string.Empty + score[3]));
                num11.SetNumber(int.Parse(string.Empty + score[2]));
                num12.SetNumber(int.Parse(string.Empty + score[1]));
                num13.SetNumber(int.Parse(string.Empty + score[0]));
                break;
        }
    }
}
