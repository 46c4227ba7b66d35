/*
 * Animates the background. The object named Plane fades its material colour toward random targets
 * and spawns one cloud each time a target is reached. Every other object with this script is
 * treated as a cloud that moves from start to finish and then destroys itself.
 */
using UnityEngine;

public class PlaneCol : MonoBehaviour
{
	
	public float Speed;
	public GameObject Gl;
	public GameObject Cloud;
	private Color Target;
	
	public Vector3 start;
	public Vector3 finish;
	
	
	void Start ()
	{
		if(gameObject.name=="Plane")
			Target = gameObject.GetComponent<Renderer>().material.color;	
	}
	
	
	void Update ()
	{
		if(gameObject.name=="Plane")
		{
			if(gameObject.GetComponent<Renderer>().material.color == Target)
			{
				Target = new Vector4(Random.Range(0.1f,1.0f),Random.Range(0.1f,1.0f),Random.Range(0.1f,1.0f),1);
					// Random.Range(0,2) is an int of 0 or 1, so clouds start at z = -20 or z = 60
					// and cross to 80 or -30; each takes the colour just reached.
					GameObject cloud = Instantiate(Cloud,new Vector3(Random.Range(-6.0f,41.0f),Random.Range(-24.0f,-21.0f),-20.0f+80*Random.Range(0,2)),Quaternion.identity);
					cloud.GetComponent<PlaneCol>().start = cloud.GetComponent<Transform>().position;
					if(cloud.GetComponent<PlaneCol>().start.z == -20)
						cloud.GetComponent<PlaneCol>().finish = new Vector3(cloud.GetComponent<PlaneCol>().start.x,cloud.GetComponent<PlaneCol>().start.y,80);
					else
						cloud.GetComponent<PlaneCol>().finish = new Vector3(cloud.GetComponent<PlaneCol>().start.x,cloud.GetComponent<PlaneCol>().start.y,-30);
					
					cloud.GetComponent<Transform>().localScale = new Vector3(Random.Range(0.5f,1.5f),1.0f,Random.Range(0.5f,2.0f));
					cloud.GetComponent<Renderer>().material.color = gameObject.GetComponent<Renderer>().material.color;
			}
			else
				gameObject.GetComponent<Renderer>().material.color = Vector4.MoveTowards(gameObject.GetComponent<Renderer>().material.color,Target,Time.deltaTime*Speed);
		}
		else
		{
			if(gameObject.GetComponent<Transform>().position == finish)
				Destroy(gameObject);
			else
				gameObject.GetComponent<Transform>().position = Vector3.MoveTowards(gameObject.GetComponent<Transform>().position, finish, Time.deltaTime*Speed);
		}
	}
}
