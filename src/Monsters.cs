/*
 * Moves the enemy clones and calls GameControl.finish when the player comes too close, but only
 * while GO is set and a Player exists. The clone's name picks the behaviour. Ghost slides between
 * random cells, Monolit grows a light near the player and teleports once dark, Follower walks the
 * maze without reversing, and UFO crosses the level on timed passes. start, finish, Target and
 * nextfire mean something different in each branch.
 */
using UnityEngine;

public class Monsters : MonoBehaviour {

	public float Speed = 5.0f;
	private Vector3 start;
	private Vector3 finish;
	private float nextfire;
	private Vector3 Target;
	public GameObject Game;
	
	
	void Start ()
	{
		start = transform.position;
		finish = transform.position;
		
		// A Follower spawned on the x = 0 or z = 0 edge first steps to x = 1 or z = 1, which gives
		// the wandering loop a previous cell to avoid.
		if(gameObject.name=="Follower(Clone)")
		{
			if(transform.position.x ==0)
				Target = new Vector3(1,transform.position.y,transform.position.z);
			else if(transform.position.z ==0)
				Target = new Vector3(transform.position.x,transform.position.y,1);
		}
		
		if(gameObject.name=="UFO(Clone)")
		{
			// The first pass waits 15/Speed to 30/Speed seconds, 3 to 6 s at the default Speed of
			// 5; start becomes a parking point at twice the level size on both axes.
			nextfire = Time.time+Random.Range(15/Speed,30/Speed);
			start = new Vector3(Game.GetComponent<GameControl>().Level.GetLength(0)*2,transform.position.y,Game.GetComponent<GameControl>().Level.GetLength(1)*2);
			Target = start;
		}
	}
	
	
	void Update ()
	{
		
		if(gameObject.name=="Ghost(Clone)")
		{
			if(Game.GetComponent<GameControl>().GO && Game.GetComponent<GameControl>().Player!=null)
			{
				if((Game.GetComponent<GameControl>().Player.transform.position-gameObject.transform.position).sqrMagnitude<1)
					Game.GetComponent<GameControl>().finish();
			}
			
			if(gameObject.GetComponent<Transform>().position == finish)
			{
				start = finish;
				// Random.Range(1,3) returns 1 or 2, so each axis is chosen half the time; the new
				// coordinate lies between 1 and GetLength(0)-2 because the int upper bound is
				// excluded.
				if(Random.Range(1,3)==1)
					finish = new Vector3(1*Random.Range(1,Game.GetComponent<GameControl>().Level.GetLength(0)-1),start.y,start.z);
				else
					finish = new Vector3(start.x,start.y,1*Random.Range(1,Game.GetComponent<GameControl>().Level.GetLength(0)-1));
				
				if(PlayerPrefs.GetString("Sound")=="yes")
					GetComponent<AudioSource>().Play();
			}
			gameObject.GetComponent<Transform>().position = Vector3.MoveTowards(transform.position, finish, Time.deltaTime*Speed);
		}
		
		
		if (gameObject.name=="Monolit(Clone)")
		{
			if(Game.GetComponent<GameControl>().GO && Game.GetComponent<GameControl>().Player!=null)
			{
				// The light grows 0.01 per frame up to 4 while the player is within 4 units, and
				// otherwise fades by 0.005 per frame.
				if((gameObject.GetComponentInChildren<Light>().range < 4) && (Game.GetComponent<GameControl>().Player.transform.position-gameObject.transform.position).sqrMagnitude < 4*4)
					gameObject.GetComponentInChildren<Light>().range += 0.01f;
				else if(gameObject.GetComponentInChildren<Light>().range > 0)
					gameObject.GetComponentInChildren<Light>().range -= 0.005f;
				
				// Squared distance below range squared times 0.95 means the player is inside about
				// 97% of the light radius.
				if((Game.GetComponent<GameControl>().Player.transform.position-gameObject.transform.position).sqrMagnitude < gameObject.GetComponentInChildren<Light>().range*gameObject.GetComponentInChildren<Light>().range*0.95)
					Game.GetComponent<GameControl>().finish();
			}
			
			if(gameObject.GetComponentInChildren<Light>().range <= 0 && Time.time>nextfire && Game.GetComponent<GameControl>().Level!=null)
			{
				nextfire = Time.time+Random.Range(6.0f,10.0f);
				finish = new Vector3(1*Random.Range(1,Game.GetComponent<GameControl>().Level.GetLength(0)-1) ,transform.position.y,1*Random.Range(1,Game.GetComponent<GameControl>().Level.GetLength(0)-1));
				
				// Teleports only onto a cell whose layer-1 entry is non-null; otherwise nextfire
				// is reset to now so another cell is drawn next frame.
				if(Game.GetComponent<GameControl>().Level[(int)finish.x,(int)finish.z,1]!=null)
				{
					transform.position=finish;
					
					if(PlayerPrefs.GetString("Sound")=="yes")
					GetComponent<AudioSource>().Play();
				}
				else
					nextfire = Time.time;
			}
		}
		
		
		if(gameObject.name=="Follower(Clone)" && Game.GetComponent<GameControl>().GO)
		{
			if(Game.GetComponent<GameControl>().Level!=null && Game.GetComponent<GameControl>().Player!=null)
			{
				if((Game.GetComponent<GameControl>().Player.transform.position-gameObject.transform.position).sqrMagnitude < 0.9)
				{
					Game.GetComponent<GameControl>().finish();
					
					if(PlayerPrefs.GetString("Sound")=="yes")
					GetComponent<AudioSource>().Play();
				}
			}
			
			if(Game.GetComponent<GameControl>().Level!=null && transform.position == Target)
			{
				// Draws random directions until Target differs from start by more than one cell,
				// i.e. it does not step back to the previous cell; in a cell with no open side except
				// back, the way back stays after 100 draws.
				int draws = 0;
				while((start - Target).sqrMagnitude <=1 && draws++ < 100)
				{
					int i=(int)transform.position.x;
					int j=(int)transform.position.z;
					
					int g = Random.Range(1,5);
					
					if(g==1 && Game.GetComponent<GameControl>().Level[i+1,j,1]==null)
						Target = new Vector3(transform.position.x+1.0f,transform.position.y,transform.position.z);
					
					if(g==2 && Game.GetComponent<GameControl>().Level[i,j+1,1]==null)
						Target = new Vector3(transform.position.x,transform.position.y,transform.position.z+1.0f);
					
					if(g==3 && Game.GetComponent<GameControl>().Level[i-1,j,1]==null)
						Target = new Vector3(transform.position.x-1.0f,transform.position.y,transform.position.z);
					
					if(g==4 && Game.GetComponent<GameControl>().Level[i,j-1,1]==null)
						Target = new Vector3(transform.position.x,transform.position.y,transform.position.z-1.0f);
				}
				
				// Recording the cell being left makes it the one the next choice avoids.
				start = transform.position;
			}
			else if(Game.GetComponent<GameControl>().Level!=null)
				transform.position = Vector3.MoveTowards(transform.position, Target, Time.deltaTime*Speed);
		}
		
		
		
		if(gameObject.name=="UFO(Clone)")
		{
			if(transform.position == start && nextfire <= Time.time)
			{
				if(Random.Range(1,3)==1)
				{
					// The UFO enters at the x = GetLength(0) edge and heads to x = -40, or enters
					// at the z edge and heads to z = -40, with the random coordinate kept 2 cells
					// from each side.
					Target = new Vector3(Game.GetComponent<GameControl>().Level.GetLength(0),start.y,Random.Range(2,Game.GetComponent<GameControl>().Level.GetLength(1)-2));
					finish =  new Vector3(-40,Target.y,Target.z);
				}
				else
				{
					Target = new Vector3(Random.Range(2,Game.GetComponent<GameControl>().Level.GetLength(0)-2),start.y,Game.GetComponent<GameControl>().Level.GetLength(1));
					finish =  new Vector3(Target.x,Target.y,-40);
				}
				// Delays are added to the previous deadline, not to now. It flies to the edge,
				// waits there until nextfire, and then the last branch sends it on to finish.
				nextfire += Random.Range(10/Speed,20/Speed);
				
				if(PlayerPrefs.GetString("Sound")=="yes")
					GetComponent<AudioSource>().Play();
			}
			else if(transform.position == finish && nextfire <= Time.time)
			{
				Target = start;
				// Snaps back to the parking point instead of flying, then rests for 20/Speed to
				// 40/Speed seconds.
				transform.position = start;
				nextfire += Random.Range(20/Speed,40/Speed);
			}
			else if(nextfire <= Time.time)
				Target = finish;
			
			if(Target != transform.position)
				transform.position = Vector3.MoveTowards(transform.position, Target, Time.deltaTime*Speed*10);
			
			transform.Rotate(Vector3.up*Speed);
			
			
			if(Game.GetComponent<GameControl>().GO && Game.GetComponent<GameControl>().Player!=null)
			{
				// Squared distance 22 is a radius of about 4.7 units.
				if((Game.GetComponent<GameControl>().Player.transform.position-gameObject.transform.position).sqrMagnitude < 22.0)
					Game.GetComponent<GameControl>().finish();
			}
		}
		
		
	}
}
