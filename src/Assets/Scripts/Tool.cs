/*
 * The integer Random.Range excludes its maximum, so each garbage index can be picked.
 */
using UnityEngine;

public class Tool : MonoBehaviour
{
    public Sprite[] garbage;
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = garbage[Random.Range(0, garbage.Length)];
    }

}
