using UnityEngine;

public class StarControl : MonoBehaviour
{
    public GameControl gc;
    public int scoreValue = 10;
    // Start is called before the first frame update
    void Start()
    {
       
        // 获得GameControl组件
        gc = GameObject.Find("GameControl").GetComponent<GameControl>();

    }
    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the Player tag scores; the star is destroyed so it counts once.
        if(collision.tag == "Player")
        {
            AudioManager.Instance.PlaySound("金币");
            gc.AddScore(scoreValue); 
            Destroy(gameObject);
        }

    }
}
