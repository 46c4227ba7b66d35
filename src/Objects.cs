/*
 * Handles pickups. A Key counts down GameControl.Keys on contact and jumps to a new empty cell
 * until the last one is taken, which destroys it. In mode 0 each jump also raises StageNum. The
 * Portal brightens once Keys reaches zero and calls NextLevel when the player reaches its centre.
 */
using UnityEngine;

public class Objects : MonoBehaviour
{
	
	public GameObject Game;
	
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
		
		if(gameObject.name=="Key(Clone)")
		{
			if((Game.GetComponent<GameControl>().Player.transform.position-gameObject.transform.position).sqrMagnitude < 1)
			{
				if(Game.GetComponent<GameControl>().Keys == 1)
				{
					Game.GetComponent<GameControl>().Keys--;
					Destroy(gameObject);
				}
				else if(Game.GetComponent<GameControl>().Keys > 1)
				{
					Game.GetComponent<GameControl>().Keys--;
					
					if(Game.GetComponent<GameControl>().ModeNum == 0)
						Game.GetComponent<GameControl>().StageNum++;
					
					int i = 0;
					int j = 0;
					// Draws random inner cells until one has a null layer-1 entry; the loop starts
					// at cell 0,0, so it draws only when that entry is non-null.
					while(Game.GetComponent<GameControl>().Level[i,j,1]!=null)
					{
						i = Random.Range(1,Game.GetComponent<GameControl>().Level.GetLength(0)-1);
						j = Random.Range(1,Game.GetComponent<GameControl>().Level.GetLength(1)-1);
					}
					
					transform.position = new Vector3(i,transform.position.y,j);
				}
			}
			
			transform.Rotate(Vector3.left*1);
		}
		
		
		if(gameObject.name=="Portal(Clone)")
		{
			if(Game.GetComponent<GameControl>().Keys == 0 && GetComponentInChildren<Light>().range < 1)
					GetComponentInChildren<Light>().range += 0.05f;
			
			if((Game.GetComponent<GameControl>().Player.transform.position-gameObject.transform.position).sqrMagnitude < 0.3*0.3 && Game.GetComponent<GameControl>().Keys == 0 && !Game.GetComponent<GameControl>().Pause)
					Game.GetComponent<GameControl>().NextLevel();
		}
	}
}
