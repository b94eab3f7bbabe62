/*
 * Runs the exit popup. On Android, the back key shows exitPop. Yes quits the app and no hides the
 * popup, while the main-menu button loads "menuPage" asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ExitApp : MonoBehaviour
{
    public GameObject yesBtn;
    public GameObject noBtn;
    public GameObject exitPop;
    public GameObject exitMainMenuBtn;

   
    public bool isIngame=false;
    private bool gameIsFinish;
    // Use this for initialization
    void Start()
    {

        UIEventListener.Get(yesBtn).onClick += OnButtonClick;
        UIEventListener.Get(noBtn).onClick += OnButtonClick;
        UIEventListener.Get(exitMainMenuBtn).onClick += OnButtonClick;
    }

    private void OnButtonClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "yesBtn": Application.Quit(); break;
            case "noBtn":
                if (isIngame)
                {
                    // The finish flag is copied only while in a game.
                    gameIsFinish = GameConstant.gameFinish;
                }
                exitPop.SetActive(false);
                break;
            case "exitMainMenuBtn":
                // The coroutine is started by its string name, so renaming loadScene breaks this
                // call without a compile error.
                StartCoroutine("loadScene", "menuPage");
                break;
            default:
                break;
        }
    }




    IEnumerator loadScene(string loadscene)
    {
        // Forces a collection before the scene load begins.
        System.GC.Collect();
        var  async = Application.LoadLevelAsync(loadscene);
        yield return async;
    }
    // Update is called once per frame
    void LateUpdate()
    {
        // for android main back button
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            exitPop.SetActive(true);
        }
    }
}
