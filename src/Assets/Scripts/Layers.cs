using UnityEngine;

public class Layers : MonoBehaviour
{
    public GameObject sprite;
    public Rigidbody2D rb;

    public void Layer()
    {
        SpriteRenderer[] array = FindObjectsOfType<SpriteRenderer>();

        foreach (SpriteRenderer obj in array)
        {
            if (obj.sortingLayerName == "Objects")
            {
                obj.sortingOrder = (int)(obj.transform.position.y * -100);
            }
        }
    }
}
