/*
 * On start, runs a coroutine that begins loading the Menu scene asynchronously and yields one
 * frame at a time until it is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
 
public class AsyncMenu : MonoBehaviour {
    
    void Start ()
    {
        StartCoroutine (LoadYourAsyncScene ());
    }
    
    IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Menu");
        
        while(!asyncLoad.isDone)
        {
            yield return null;    
        }
    }
}
