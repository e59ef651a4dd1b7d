/*
 * Handlers for UI buttons that reload, advance or leave levels through MadLevel, pause or resume
 * by sliding a tagged panel's TweenPosition while setting Time.timeScale, or quit the application.
 */
using UnityEngine;

public class ButtonScripts : MonoBehaviour
{
	TweenPosition tween;

    void Start()
    {
        GoogleAnalytics.StartTracking();
        try
        {
            tween = GameObject.FindGameObjectWithTag("wGamePause").GetComponent<TweenPosition>();
            // Kept disabled until a pause button plays it, so the panel stays put at start.
            tween.enabled = false;
        }
        catch { }
    }

    public void LevelRetry()
	{
		Time.timeScale = 1; 
		MadLevelManager.MadLevel.ReloadCurrent();
	}

	public void LevelNext()
	{
		if (MadLevelManager.MadLevel.HasNext())
		{
			MadLevelManager.MadLevel.LoadNext();
		}
		else
		{
			// With no next level, falls back to the level select screen.
			MadLevelManager.MadLevel.LoadLevelByName("Level Select");
		}
	}

	public void MainMenu ()
	{
		Time.timeScale = 1; 
		MadLevelManager.MadLevel.LoadLevelByName("Level Select");	
	}

	public void GamePause()
	{
		tween.enabled = true;
		tween.PlayForward();
		Time.timeScale = 0;
	}

	public void GameResume()
	{
		Time.timeScale = 1;
		tween.enabled = true;
		tween.PlayReverse();
	}    

	public void BtnShowMoreApps()
	{
	}

    public void GameExit()
    {
        Application.Quit();
    }

	public void CarSelectScreen()
	{
		MadLevelManager.MadLevel.LoadLevelByName("CarSelect");
	}
}
