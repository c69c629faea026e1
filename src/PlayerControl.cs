/*
 * Drives the player: double jumping with slow fall, timed crouching, ground tracking, and triggers
 * for enemies, balls and shield pickups. Hp gates jumping, crouching and pickups. At zero Hp the
 * score is saved under "coure" and the end scene loads. Start needs an object named GameControl.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControl : MonoBehaviour
{
    public int Hp = 1;
    int jump = 2; // 跳跃次数
    public GameControl gc;
    private Rigidbody2D rBody;
    private bool isGround;
    private Animator ani;
    public GameObject gm;
    public GameObject pro;
    // Start is called before the first frame update
    void Start()
    {
        rBody = GetComponent<Rigidbody2D>();
        ani = GetComponent<Animator>();
        gc = GameObject.Find("GameControl").GetComponent<GameControl>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    /// <summary>
    /// 跳跃
    /// </summary>
    public void Jump()
    {
        if (Hp > 0)
        {
            // From 2, the first press leaves 1. The second press reaches 0, which sets
            // gravityScale to 0.5 for 3 seconds and pushes the counter to -1. Further presses then
            // fail until landing, unless isGround is still true.
            if (isGround || jump >= 0)
            {
                rBody.AddForce(Vector2.up * 400);
                AudioManager.Instance.PlaySound("跳");
                jump--;
                if (jump == 0)
                {
                    rBody.gravityScale = 0.5f;
                    jump--;
                    Invoke("EndSlowFall", 3f);
                }
            } 
        }
    }

    private void EndSlowFall()
    {
        rBody.gravityScale = 2f;
    }
    /// <summary>
    /// 下蹲
    /// </summary>
    public void Down()
    {
        if (isGround && Hp > 0)
        {
            // Shrinks the player to half scale for one second. Downout then restores full scale
            // and clears the down flag.
            GetComponent<Transform>().localScale = new Vector3(0.5f, 0.5f, 1);
            Invoke("Downout", 1f);
            AudioManager.Instance.PlaySound("跳");
            ani.SetBool("down", true);
        }
    }
    private void Downout()
    {
        GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        ani.SetBool("down", false);
    }
    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Ground")
        {
            isGround = true;
            ani.SetBool("jump", false);
            // Touching anything tagged Ground restores both jumps.
            jump = 2;
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == "Ground")
        {
            isGround = false;
            ani.SetBool("jump", true);
            
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy" && Hp > 0)
        {
            Hp--;
            if (Hp <= 0)
            {
                ani.SetBool("die", true);
                AudioManager.Instance.PlaySound("Boss死了");
                // Removing the Rigidbody2D stops physics on death. The score is stored before the
                // scene change so the end screen can read it.
                Destroy(rBody);

                PlayerPrefs.SetInt("coure", gc.score); // 保存游戏分数
                SceneManager.LoadScene("end");
            }
            
        }
        else if (collision.tag == "Ball" && Hp > 0) 
        {
            Destroy(collision.gameObject);
            AudioManager.Instance.PlaySound("金币");
            Vector3 vec = new Vector3(transform.position.x + 3, transform.position.y+1, transform.position.z);
            Instantiate(gm, vec, Quaternion.identity);
        }
        else if (collision.tag == "Protect" && Hp > 0)
        {
            Vector3 vec = new Vector3(transform.position.x + 2, transform.position.y, transform.position.z);
            // The shield is parented to the player so it follows it. The extra Hp absorbs one more
            // enemy hit.
            Instantiate(pro, vec, Quaternion.identity,transform);
            Hp += 1;
            Destroy(collision.gameObject);
        }
    }
}
