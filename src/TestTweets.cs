using UnityEngine;

public class TestTweets : MonoBehaviour
{
    public RectTransform Rect;
    // Start is called before the first frame update
    void Start()
    {
        // Local x of the lower-left corner relative to the pivot; width 200 with pivot 0.5 prints
        // -100.
        print(Rect.rect.position.x);
    }
}
