/*
 * Turns taps on the lower half of this UI rectangle into one-cell moves of GameControl.Player on
 * the maze. The player then glides toward the resulting Target at 7 units per second.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
	public GameObject Game;
	/// <summary>
	/// i and j index the cell of Target, not the player's current position, so quick taps queue
	/// moves ahead of the glide.
	/// </summary>
	int i=1;
	int j=1;
	
	Vector3 Target= new Vector3(1,0.6f,1);
	
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
		// Whenever the player stands exactly at cell 1,1, the indices and Target are set back to
		// that cell.
		if(Game.GetComponent<GameControl>().Player!=null && Game.GetComponent<GameControl>().Player.GetComponent<Transform>().position ==new Vector3(1,Game.GetComponent<GameControl>().Player.GetComponent<Transform>().position.y,1))
		{
			i=1;
			j=1;
			Target.x=1;
			Target.z=1;
		}
		
		
		if (!Game.GetComponent<GameControl>().Pause && Game.GetComponent<GameControl>().Level!=null && Input.GetButtonDown ("Fire1"))
		{
			// Taps above half the height are ignored. On the right half, the band between a
			// quarter and half of the height moves +x and the bottom quarter moves -z; the left
			// half gives +z and -x. For example, a tap at 0.3 of the height on the right side
			// moves +x.
			if(Input.mousePosition.y < gameObject.GetComponent<RectTransform>().rect.height/2)
			{
				if(Input.mousePosition.x > gameObject.GetComponent<RectTransform>().rect.width/2)
				{
					if(Input.mousePosition.y > gameObject.GetComponent<RectTransform>().rect.height/4)
					{
						// A move happens only into a cell whose layer-1 entry is null.
						if(Game.GetComponent<GameControl>().Level[i+1,j,1] == null)
						{
							i++;
							Target = new Vector3(Target.x+1,Game.GetComponent<GameControl>().Player.GetComponent<Transform>().position.y,Target.z);
							Game.GetComponent<GameControl>().Player.transform.rotation=Quaternion.Euler(new Vector3(-90,90,45));
						}
					}
					else
					{
						if(Game.GetComponent<GameControl>().Level[i,j-1,1] == null)
						{
							j--;
							Target = new Vector3(Target.x,Game.GetComponent<GameControl>().Player.GetComponent<Transform>().position.y,Target.z-1);
							Game.GetComponent<GameControl>().Player.transform.rotation=Quaternion.Euler(new Vector3(-90,180,45));
						}
					}
				}
				else
				{
					if(Input.mousePosition.y > gameObject.GetComponent<RectTransform>().rect.height/4)
					{
						if(Game.GetComponent<GameControl>().Level[i,j+1,1] == null)
						{
							j++;
							Target = new Vector3(Target.x,Game.GetComponent<GameControl>().Player.GetComponent<Transform>().position.y,Target.z+1);
							Game.GetComponent<GameControl>().Player.transform.rotation=Quaternion.Euler(new Vector3(-90,0,45));
						}
					}
					else
					{
						if(Game.GetComponent<GameControl>().Level[i-1,j,1] == null)
						{
							i--;
							Target = new Vector3(Target.x-1,Game.GetComponent<GameControl>().Player.GetComponent<Transform>().position.y,Target.z);
							Game.GetComponent<GameControl>().Player.transform.rotation=Quaternion.Euler(new Vector3(-90,270,45));
						}
					}
				}
				
				// Any tap in the lower half sets GO and puts out the player's light, even when the
				// move was blocked.
				Game.GetComponent<GameControl>().GO = true;
				Game.GetComponent<GameControl>().Player.GetComponentInChildren<Light>().range=0;
			}
		}
		
		
		if(Game.GetComponent<GameControl>().Player!=null)
			Game.GetComponent<GameControl>().Player.GetComponent<Transform>().position = Vector3.MoveTowards(Game.GetComponent<GameControl>().Player.GetComponent<Transform>().position, Target, Time.deltaTime*7);
	}
}
