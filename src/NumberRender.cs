/*
 * Draws a non-negative integer of up to seven digits using seven child digit objects, Num0 for the
 * ones place through Num6 for the millions place. Start must run before SetNumber, because it is
 * what looks those children up. SetNumber works out how many places the value needs, enables that
 * many renderers from num0 upward, and hands the digit work to SetNum. SetNum reads the decimal
 * string from its last character to its first. Values of 9999999 or more are drawn as seven nines.
 */
using UnityEngine;

public class NumberRender : MonoBehaviour
{
    /// <summary>
    /// Digit slots in place order: num0 holds the ones digit, num1 the tens, and so on up to num6
    /// for the millions.
    /// </summary>
    Number num0;
    Number num1;
    Number num2;
    Number num3;
    Number num4;
    Number num5;
    Number num6;

    Vector3 pos1;
    /// <summary>
    /// Holds the value from the previous SetNumber call and starts at 0. It decides whether digits
    /// left over from the last value must be hidden first.
    /// </summary>
    private int beforeNumber;
    Hero player;

    int scoreItemCount;
    ulong score;
    int comboCount;

    // Use this for initialization
    void Start()
    {
        num0 = transform.FindChild("Num0").GetComponent<Number>();
        num1 = transform.FindChild("Num1").GetComponent<Number>();
        num2 = transform.FindChild("Num2").GetComponent<Number>();
        num3 = transform.FindChild("Num3").GetComponent<Number>();
        num4 = transform.FindChild("Num4").GetComponent<Number>();
        num5 = transform.FindChild("Num5").GetComponent<Number>();
        num6 = transform.FindChild("Num6").GetComponent<Number>();
    }

    public void SetNumber(int num)
    {
        // A value that is not larger than the last one may have fewer digits, so every renderer is
        // turned off and the branches below re-enable only the places needed. A growing value
        // never loses digits, so this step is skipped for it.
        if (num <= beforeNumber)
        {
            num0.GetComponent<Renderer>().enabled = false;
            num1.GetComponent<Renderer>().enabled = false;
            num2.GetComponent<Renderer>().enabled = false;
            num3.GetComponent<Renderer>().enabled = false;
            num4.GetComponent<Renderer>().enabled = false;
            num5.GetComponent<Renderer>().enabled = false;
            num6.GetComponent<Renderer>().enabled = false;
        }
        beforeNumber = num;
        // Seven places cannot hold more than 9999999, so that value and anything above it is
        // clamped to all nines instead of going through SetNum.
        if (num >= 9999999)
        {
            num0.SetNumber(9);
            num1.SetNumber(9);
            num2.SetNumber(9);
            num3.SetNumber(9);
            num4.SetNumber(9);
            num5.SetNumber(9);
            num6.SetNumber(9);
            num0.GetComponent<Renderer>().enabled = true;
            num1.GetComponent<Renderer>().enabled = true;
            num2.GetComponent<Renderer>().enabled = true;
            num3.GetComponent<Renderer>().enabled = true;
            num4.GetComponent<Renderer>().enabled = true;
            num5.GetComponent<Renderer>().enabled = true;
            num6.GetComponent<Renderer>().enabled = true;
        }
        else if (num >= 1000000)
        {
            num0.GetComponent<Renderer>().enabled = true;
            num1.GetComponent<Renderer>().enabled = true;
            num2.GetComponent<Renderer>().enabled = true;
            num3.GetComponent<Renderer>().enabled = true;
            num4.GetComponent<Renderer>().enabled = true;
            num5.GetComponent<Renderer>().enabled = true;
            num6.GetComponent<Renderer>().enabled = true;
            SetNum(6, num);
        }
        else if (num >= 100000)
        {
            num0.GetComponent<Renderer>().enabled = true;
            num1.GetComponent<Renderer>().enabled = true;
            num2.GetComponent<Renderer>().enabled = true;
            num3.GetComponent<Renderer>().enabled = true;
            num4.GetComponent<Renderer>().enabled = true;
            num5.GetComponent<Renderer>().enabled = true;
            SetNum(5, num);
        }
        else if (num >= 10000)
        {
            num0.GetComponent<Renderer>().enabled = true;
            num1.GetComponent<Renderer>().enabled = true;
            num2.GetComponent<Renderer>().enabled = true;
            num3.GetComponent<Renderer>().enabled = true;
            num4.GetComponent<Renderer>().enabled = true;
            SetNum(4, num);
        }
        else if (num >= 1000)
        {
            num0.GetComponent<Renderer>().enabled = true;
            num1.GetComponent<Renderer>().enabled = true;
            num2.GetComponent<Renderer>().enabled = true;
            num3.GetComponent<Renderer>().enabled = true;
            SetNum(3, num);
        }
        else if (num >= 100)
        {
            num0.GetComponent<Renderer>().enabled = true;
            num1.GetComponent<Renderer>().enabled = true;
            num2.GetComponent<Renderer>().enabled = true;
            SetNum(2, num);
        }
        else if (num >= 10)
        {
            num0.GetComponent<Renderer>().enabled = true;
            num1.GetComponent<Renderer>().enabled = true;
            SetNum(1, num);
        }
        else
        {
            num0.GetComponent<Renderer>().enabled = true;
            SetNum(0, num);
        }
    }

    /// <summary>
    /// state is the index of the leftmost digit, one less than the digit count, and it must match
    /// the length of num's decimal string. The rightmost character goes to num0 and the first
    /// character to the highest slot. Tracing 4827 with state 3: num0 gets 7, num1 gets 2, num2
    /// gets 8 and num3 gets 4.
    /// </summary>
    private void SetNum(int state, int num)
    {
        string getNum = num.ToString();

        switch (state)
        {
            case 0:
                // Each character is turned into a one-character string and parsed back to its
                // digit value before it reaches the Number component.
                num0.SetNumber(int.Parse(string.Empty + getNum[0]));
                break;
            case 1:
                num0.SetNumber(int.Parse(string.Empty + getNum[1]));
                num1.SetNumber(int.Parse(string.Empty + getNum[0]));
                break;
            case 2:
                num0.SetNumber(int.Parse(string.Empty + getNum[2]));
                num1.SetNumber(int.Parse(string.Empty + getNum[1]));
                num2.SetNumber(int.Parse(string.Empty + getNum[0]));
                break;
            case 3:
                num0.SetNumber(int.Parse(string.Empty + getNum[3]));
                num1.SetNumber(int.Parse(string.Empty + getNum[2]));
                num2.SetNumber(int.Parse(string.Empty + getNum[1]));
                num3.SetNumber(int.Parse(string.Empty + getNum[0]));
                break;
            case 4:
                num0.SetNumber(int.Parse(string.Empty + getNum[4]));
                num1.SetNumber(int.Parse(string.Empty + getNum[3]));
                num2.SetNumber(int.Parse(string.Empty + getNum[2]));
                num3.SetNumber(int.Parse(string.Empty + getNum[1]));
                num4.SetNumber(int.Parse(string.Empty + getNum[0]));
                break;
            case 5:
                num0.SetNumber(int.Parse(string.Empty + getNum[5]));
                num1.SetNumber(int.Parse(string.Empty + getNum[4]));
                num2.SetNumber(int.Parse(string.Empty + getNum[3]));
                num3.SetNumber(int.Parse(string.Empty + getNum[2]));
                num4.SetNumber(int.Parse(string.Empty + getNum[1]));
                num5.SetNumber(int.Parse(string.Empty + getNum[0]));
                break;
            case 6:
                num0.SetNumber(int.Parse(string.Empty + getNum[6]));
                num1.SetNumber(int.Parse(string.Empty + getNum[5]));
                num2.SetNumber(int.Parse(string.Empty + getNum[4]));
                num3.SetNumber(int.Parse(string.Empty + getNum[3]));
                num4.SetNumber(int.Parse(string.Empty + getNum[2]));
                num5.SetNumber(int.Parse(string.Empty + getNum[1]));
                num6.SetNumber(int.Parse(string.Empty + getNum[0]));
                break;
        }
    }
}
