/*
 * Switches scenes behind a transition screen. Load first saves cave progress when leaving a cave,
 * stops the background sound, drops GameManager's listeners and unpauses. A coroutine then waits
 * for the transition's opening animation, loads "Scenes/" plus the path asynchronously and
 * finishes the transition.
 */
using System.Collections;
using Inherits;
using Other;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : SingletonObject<SceneLoader>
{
    private AsyncOperation _async;

    public void Load(string scenePath)
    {
        DoFromCave();
        StopSounds();
        GameManager.Instance.ClearEvents();
        GameManager.Instance.UnPause();
        StartCoroutine(LoadCarautineEnumerator("Scenes/" + scenePath));
    }

    IEnumerator LoadCarautineEnumerator(string scenePath)
    {
        GameObject canvas = Instantiate(Resources.Load<GameObject>("Transition/TransitionScreen"));
        TransitionAnimation anim = canvas.GetComponent<TransitionAnimation>();
        while (!anim.IsStartComplete())
        {
            yield return null;
        }

        _async = SceneManager.LoadSceneAsync(scenePath);
        while (!_async.isDone)
            yield return null;

        anim.Finish();        
    }

    private void StopSounds()
    {
        SoundManager.Instance.BackgroundSource.Stop();   
    }

    private void DoFromCave()
    {
        // Reads the active scene's name, so it must run before the load starts.
        var currentSceneName = SceneManager.GetActiveScene().name;
        if (!currentSceneName.StartsWith("Cave-"))
        {
            return;
        }
       
        LeaderBoardsManager.SendScores();
        GameManager.Instance.LimbCameraPoint = Limb.CameraPoints.Select;
        GameManager.Instance.Save();
    }
}
