using UnityEngine;

public class HelpControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Lives for five seconds regardless of collisions.
        Destroy(gameObject, 5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(collision.gameObject);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy")
        {
            // Destroys only the enemy's collider component, not its GameObject.
            Destroy(collision);
        }
    }
}
