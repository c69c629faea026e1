using UnityEngine;

public class LoadingGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Scene names must match scenes listed in the build settings.
    /// </summary>
    public void LoadGame()
    {
        //加载名字为“main_2”的场景
        Application.LoadLevel("main_2");
    }
    public void LoadGame2()
    {
        //加载名字为“main”的场景
        Application.LoadLevel("main");
    }
    public void LoadGame3()
    {
        //加载名字为“main_3”的场景
        Application.LoadLevel("main_3");
    }
    public void LoadGame0()
    {
        //加载名字为“start”的场景
        Application.LoadLevel("start");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
