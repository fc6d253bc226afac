/*
 * Sorts each sprite on the "Objects" sorting layer by height so lower objects draw in front.
 */
using UnityEngine;

public class Layers : MonoBehaviour
{
    public GameObject sprite;
    public Rigidbody2D rb;

    public void Layer()
    {
        foreach (SpriteRenderer spriteRenderer in FindObjectsOfType<SpriteRenderer>())
        {
            if (spriteRenderer.sortingLayerName == "Objects")
            {
                // For example, y = 1.25 gives order -125 and y = -2 gives 200.
                spriteRenderer.sortingOrder = (int)(spriteRenderer.transform.position.y * -100);
            }
        }
    }
}
