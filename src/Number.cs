/*
 * Shows one digit by shifting its sprite: SetNumber turns 0 to 9 into an x offset scaled by
 * numSizeIndex and passes it to Sprite_, and the renderer cached in Start carries the sorting
 * layer and visibility.
 */
using UnityEngine;

public class Number : MonoBehaviour {

    private Sprite_ sprite;
    private Renderer renderer;

    public int numSizeIndex = 0;   //0:definite 1:harf size 2:thrid size
    private float x;
    public string sortingLayerName = "Default";

	// Use this for initialization
	void Start () {
        sprite = GetComponent<Sprite_>();
        renderer = GetComponent<Renderer>();
        renderer.sortingLayerName = sortingLayerName;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetNumber(int num)
    {
        if(num > 9)
        {
            return;
        }



        // The stride per digit is 102, 51 or 34, so digit 7 at size 1 gives 357. Any other size
        // keeps the previous x.
        switch(numSizeIndex)
        {
            case 0:
                {
                    x = num * 102;
                    break;
                }
            case 1:
                {
                    x = num * 51;
                    break;
                }
            case 2:
                {
                    x = num * 34;
                    break;
                }
        }
        sprite.SetSpriteTopLeftX(x);
    }

    public void VisibleNum(bool isVisible)
    {
        renderer.enabled = isVisible;
    }

    public bool IsVisible()
    {
        return renderer.enabled;
    }

    public void SetPos(Vector3 pos)
    {
        transform.localPosition = pos;
    }
}
