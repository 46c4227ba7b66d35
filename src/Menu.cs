/*
 * Drives the in-game UI; every branch runs only on the object with the matching name. The END
 * object shrinks a countdown bar (its First) while Deaths is above zero, then shows the result and
 * stores the best StageNum per mode in PlayerPrefs under "RecSc" plus ModeNum. The Video object
 * watches that bar through its own First's Menu and destroys itself once the bar is empty. Tapping
 * Video plays a rewarded ad whose finished result resumes the game.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Menu : MonoBehaviour
{
	public GameObject Game;
	public GameObject First;

	void Start ()
	{
		if(gameObject.name=="X")
		{
			// Places X a quarter of First's height below centre and scales its x and z by
			// height/100, so a height of 800 gives a scale of 8 and a y scale of 0.
			gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0,-First.GetComponent<RectTransform>().rect.height/4 ,15);
			gameObject.GetComponent<RectTransform>().localScale = new Vector3(First.GetComponent<RectTransform>().rect.height/100,0,First.GetComponent<RectTransform>().rect.height/100);
		}
		
		// In mode 1 the END bar starts at zero, so Update goes straight to the result branch and
		// no ad is offered.
		if(gameObject.name=="END"&&Game.GetComponent<GameControl>().ModeNum==1)
			First.transform.localScale = new Vector3(0,0);
	}
	
	void Update()
	{
		if(gameObject.name=="Score"&&!Game.GetComponent<GameControl>().Pause)
			gameObject.GetComponent<Text>().text = "" + System.Math.Round(Game.GetComponent<GameControl>().StageNum,2);
	
		if(gameObject.name=="END")
		{
			if(Game.GetComponent<GameControl>().Deaths>0 && First.transform.localScale.x > 0)
			{
				// Removes 0.008 per frame, so a bar at scale 1 empties in 125 frames.
				First.transform.localScale = new Vector3(First.transform.localScale.x-0.008f,First.transform.localScale.y);
				gameObject.GetComponent<Text>().text = "Watch add,"+'\n'+"for continue...";
			}
			else
			{
				First.transform.localScale = new Vector3(0,0);
				if(Game.GetComponent<GameControl>().ModeNum==1)
				{
					// Mode 1 counts a lower StageNum as better. The test includes equality because
					// the record below is written in this same frame, so later frames still read
					// New record.
					if(Game.GetComponent<GameControl>().StageNum<=PlayerPrefs.GetFloat("RecSc"+Game.GetComponent<GameControl>().ModeNum))
						gameObject.GetComponent<Text>().text = "New record";
					else
						gameObject.GetComponent<Text>().text = "Game over";
				}
				else
				{
					if(Game.GetComponent<GameControl>().StageNum>=PlayerPrefs.GetFloat("RecSc"+Game.GetComponent<GameControl>().ModeNum))
						gameObject.GetComponent<Text>().text = "New record";
					else
						gameObject.GetComponent<Text>().text = "Game over";
				}
			}
			
			if(Game.GetComponent<GameControl>().ModeNum==1)
			{
				if(Game.GetComponent<GameControl>().StageNum<PlayerPrefs.GetFloat("RecSc"+Game.GetComponent<GameControl>().ModeNum))
					PlayerPrefs.SetFloat("RecSc"+Game.GetComponent<GameControl>().ModeNum,Game.GetComponent<GameControl>().StageNum);
			}
			else
			{
				if(Game.GetComponent<GameControl>().StageNum>PlayerPrefs.GetFloat("RecSc"+Game.GetComponent<GameControl>().ModeNum))
					PlayerPrefs.SetFloat("RecSc"+Game.GetComponent<GameControl>().ModeNum,Game.GetComponent<GameControl>().StageNum);
			}
		}
		
		if(gameObject.name=="Video")
		{
			if(First.GetComponent<Menu>().First.transform.localScale.x <= 0)
				Destroy(gameObject);
		}
		
		
	}
	
	void OnMouseDown()
	{
	
	}
	
	void OnMouseUpAsButton()
	{
		
		if(gameObject.name=="Pause" && Game.GetComponent<GameControl>().Deaths==0)
		{
			Game.GetComponent<GameControl>().pause();
			
			if(Game.GetComponent<GameControl>().Pause)
				First.SetActive(true);
			else
				First.SetActive(false);
		}
		
		if(gameObject.name=="Home")
			Application.LoadLevel("Menu");
		
		if(gameObject.name=="Retry")
			Application.LoadLevel("Main");
		
		
		
		if(gameObject.name=="Video" && Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions opt =new ShowOptions();
			opt.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo",opt);
			First.GetComponent<Menu>().First.transform.localScale = new Vector3(0,0);
		}
		
		
		if(PlayerPrefs.GetString("Sound")=="yes")
			GetComponent<AudioSource>().Play();
	}
	
	
    
	/// <summary>
	/// Only a finished ad resumes the game; skipped and failed views change nothing.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Game.GetComponent<GameControl>().resume();
				break;

			case ShowResult.Skipped:
				break;
			
			case ShowResult.Failed:
				break;
		}
	}
}
