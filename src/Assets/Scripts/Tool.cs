using UnityEngine;

public class Tool : MonoBehaviour
{
    public Sprite[] garbage;
    void Start()
    {
        int Index = Random.Range(0, garbage.Length);
        GetComponent<SpriteRenderer>().sprite = garbage[Index];
    }

}
