/*
 * Grows a spawned tree's five parts by raising their Y scale from 0.1 at different rates each
 * frame, and re-sorts sprites by height.
 */
using UnityEngine;

public class Tree : Layers
{
    public GameObject[] plants;
    float plant0;
    float plant1;
    float plant2;
    float plant3;
    float plant4;
    void Start()
    {
        plant0 = 0.1f;
        plant1 = plant0;
        plant2 = plant0;
        plant3 = plant0;
        plant4 = plant0;
    }

    void Update()
    {
        Layer();
        // Each check reads the part's current scale, but the new value comes from a counter that
        // starts at 0.1. So the first frame sets each growing part to about 0.1. Parts 0 to 3 stop
        // near 1, taking 1, 1.8, 2.25 and 3 s; part 4 stops near 0.25 after about 0.75 s.
        if (plants[0].transform.localScale.y < 1)
        {
            plant0 += 0.9f * Time.deltaTime;
            plants[0].transform.localScale = new Vector2(plants[0].transform.localScale.x, plant0);
        }
        if (plants[1].transform.localScale.y < 1)
        {
            plant1 += 0.5f * Time.deltaTime;
            plants[1].transform.localScale = new Vector2(plants[1].transform.localScale.x, plant1);
        }
        if (plants[2].transform.localScale.y < 1)
        {
            plant2 += 0.4f * Time.deltaTime;
            plants[2].transform.localScale = new Vector2(plants[2].transform.localScale.x, plant2);
        }
        if (plants[3].transform.localScale.y < 1)
        {
            plant3 += 0.3f * Time.deltaTime;
            plants[3].transform.localScale = new Vector2(plants[3].transform.localScale.x, plant3);
        }
        if (plants[4].transform.localScale.y < 0.25f)
        {
            plant4 += 0.2f * Time.deltaTime;
            plants[4].transform.localScale = new Vector2(plants[4].transform.localScale.x, plant4);
        }
    }
}
