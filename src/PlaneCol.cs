using UnityEngine;

/// <summary>
/// One script serves both the backdrop plane and the clouds it spawns, told apart by the name
/// "Plane".
/// </summary>
public class PlaneCol : MonoBehaviour
{
	
	public float Speed;
	public GameObject Gl;
	public GameObject Cloud;
	private Color A;
	
	public Vector3 start;
	public Vector3 finish;
	
	
	void Start ()
	{
		if(gameObject.name=="Plane")
			A = gameObject.GetComponent<Renderer>().material.color;	
	}
	
	
	void Update ()
	{
		if(gameObject.name=="Plane")
		{
			// A new colour target and a cloud are produced only when the fade reaches the previous
			// target exactly, so each finished fade spawns one cloud.
			if(gameObject.GetComponent<Renderer>().material.color == A)
			{
				A = new Vector4(Random.Range(0.1f,1.0f),Random.Range(0.1f,1.0f),Random.Range(0.1f,1.0f),1);
					// The z term is either -20 or 60; clouds at -20 drift to 80, the rest to -30.
					GameObject Cs = Instantiate(Cloud,new Vector3(Random.Range(-6.0f,41.0f),Random.Range(-24.0f,-21.0f),-20.0f+80*Random.Range(0,2)),Quaternion.identity);
					Cs.GetComponent<PlaneCol>().start = Cs.GetComponent<Transform>().position;
					if(Cs.GetComponent<PlaneCol>().start.z == -20)
						Cs.GetComponent<PlaneCol>().finish = new Vector3(Cs.GetComponent<PlaneCol>().start.x,Cs.GetComponent<PlaneCol>().start.y,80);
					else
						Cs.GetComponent<PlaneCol>().finish = new Vector3(Cs.GetComponent<PlaneCol>().start.x,Cs.GetComponent<PlaneCol>().start.y,-30);
					
					Cs.GetComponent<Transform>().localScale = new Vector3(Random.Range(0.5f,1.5f),1.0f,Random.Range(0.5f,2.0f));
					Cs.GetComponent<Renderer>().material.color = gameObject.GetComponent<Renderer>().material.color;
			}
			else
				gameObject.GetComponent<Renderer>().material.color = Vector4.MoveTowards(gameObject.GetComponent<Renderer>().material.color,A,Time.deltaTime*Speed);
		}
		else
		{
			// Clouds rely on MoveTowards landing exactly on finish to be destroyed.
			if(gameObject.GetComponent<Transform>().position == finish)
				Destroy(gameObject);
			else
				gameObject.GetComponent<Transform>().position = Vector3.MoveTowards(gameObject.GetComponent<Transform>().position, finish, Time.deltaTime*Speed);
		}
	}
}
