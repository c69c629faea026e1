using UnityEngine;

public class BgControl : MonoBehaviour
{
    public float Speed = 0.2f;
    public int 段;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 pos = transform.localPosition;
        pos.x -= Speed * Time.deltaTime;
        // Wraps after 7.2 units by jumping a full 14.4, the width of two tiles placed side by
        // side.
        if (pos.x < -7.2f)
        {
            pos.x += 7.2f * 2;
        }
        transform.localPosition = pos;
    }
    
}
