/*
 * Scrolls a ground segment left and speeds up as the score rises. When the segment passes x -7.2
 * it moves 14.4 ahead, and its children are replaced with a random Grounds prefab. Scrolling stops
 * once the player's Hp reaches zero.
 */
using UnityEngine;

public class GroundControl : MonoBehaviour
{
    public GameObject[] Grounds;

    public float Speed = 2f;
    private int count = 1;

    public GameControl GC;
    private PlayerControl playerControl;
    // Start is called before the first frame update
    void Start()
    {
        playerControl = GameObject.FindWithTag("Player").GetComponent<PlayerControl>();
        // 获得GameControl组件
        GC = GameObject.Find("GameControl").GetComponent<GameControl>();
    }

    // Update is called once per frame
    void Update()
    {
        // This uses integer division, so with count at 1, a score of 200 gives 2 > 1. Speed then
        // rises 20% and count becomes 2, so the next step needs a score of 300.
        if (GC.score / 100 > count) // 如果分数达到(count+1)*100，则增加速度并且count+1
        {
            Speed *= 1.2f;
            count++;
        }
        

        if (playerControl.Hp <= 0) return;
        Vector2 pos = transform.localPosition;
        pos.x -= Speed * Time.deltaTime;
        if (pos.x < -7.2f)
        {
            pos.x += 7.2f * 2;
            // 销毁子物体
            foreach (Transform t in transform)
            {
                Destroy(t.gameObject);
            }
            Instantiate(Grounds[UnityEngine.Random.Range(0, Grounds.Length)], transform);
        }
        transform.localPosition = pos;
    }
}
