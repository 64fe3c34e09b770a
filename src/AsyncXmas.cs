/*
 * On start, runs a coroutine that begins loading the Xmas scene asynchronously and yields one
 * frame at a time until it is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
 
public class AsyncXmas : MonoBehaviour {
    
    void Start ()
    {
        StartCoroutine (LoadYourAsyncScene ());
    }
    
    IEnumerator LoadYourAsyncScene()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Xmas");
        
        while(!asyncLoad.isDone)
        {
            yield return null;    
        }
    }
}
