using UnityEngine;
using UnityEngine.UI;
public class GameControl : MonoBehaviour
{
    public Text scoreText;
    public int score;
    // Start is called before the first frame update
    void Start()
    {
        score = 0;
        scoreText.text = "";
        // Shows "得分：0" at start, so the empty assignment above is immediately overwritten.
        UpdateScore();
    }
    /// <summary>
    /// Negative values lower the score; no bounds are kept.
    /// </summary>
    public void AddScore(int scorevalue)
    {
        score += scorevalue;
        UpdateScore();
    }
    public void UpdateScore()
    {
        scoreText.text = "得分：" + score;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
