using UnityEngine;
using UnityEngine.UI;
public class EndText : MonoBehaviour
{
    public Text endText;
    // Start is called before the first frame update
    void Start()
    {
         endText.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame from the saved "coure" key; 0 when nothing was saved.
        endText.text = "游戏结束！您的得分为：" + PlayerPrefs.GetInt("coure", 0);
    }
}
