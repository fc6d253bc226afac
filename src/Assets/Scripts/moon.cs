/*
 * Moves a UI element back and forth along a diagonal at 100 px/s across and 120 px/s vertically:
 * up while going right, down while going left. It turns around at x 154 and x -249.8985.
 */
using UnityEngine;

public class moon : MonoBehaviour
{
    public bool dir;
    void Start()
    {

    }

    void Update()
    {

        if (dir)
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x + 100 * Time.deltaTime, GetComponent<RectTransform>().anchoredPosition.y + 120 * Time.deltaTime);
        }
        else
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x + -100 * Time.deltaTime, GetComponent<RectTransform>().anchoredPosition.y + -120 * Time.deltaTime);
        }
        // At the right end the element becomes the last sibling, so it draws over the others while
        // heading left.
        if (GetComponent<RectTransform>().anchoredPosition.x >= 154)
        {
            dir = false;
            transform.SetAsLastSibling();
        }
        // At the left end it moves to sibling index 2, behind any later siblings, for the trip
        // back.
        if (GetComponent<RectTransform>().anchoredPosition.x <= -249.8985f)
        {
            dir = true;
            transform.SetSiblingIndex(2);
        }
    }
}
