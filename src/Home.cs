/*
 * One script shared by the menu objects, with each object's behaviour chosen by its name. The
 * camera fades its background toward a random colour and, each time that colour is reached, spawns
 * rising, spinning cubes that run the cube branch of this same script. Left and Right cycle the
 * Mode held by the Play object, Play shows the mode's name and stored score and, when clicked,
 * saves ModeNum for GameControl and loads the "Main" scene. Sound toggles the "Sound" preference
 * that both scripts check before playing audio.
 */
using UnityEngine;
using UnityEngine.UI;

public class Home : MonoBehaviour
{
    public GameObject[] Elem;
    public string[] Names;
    private float[] HS;
    public GameObject Cube;
    public Color Target;
    public int Mode;
    private Vector3 Finish;

    void Start()
    {
        // On a first run (all three scores at 0 or below), entry 1 is seeded with 66 and sound is
        // switched on.
        if (this.gameObject.name == "Play")
        {
            bool hasScore = false;
            HS = new float[3];
            for (int i = 0; i < HS.Length; i++)
            {
                HS[i] = PlayerPrefs.GetFloat("RecSc" + i);
                if (HS[i] > 0)
                hasScore = true;
            }
            if (!hasScore)
            {
                PlayerPrefs.SetFloat("RecSc" + 1, 66);
                HS[1] = 66;
                PlayerPrefs.SetString("Sound", "yes");
            }
            if (PlayerPrefs.GetString("Sound") == "yes")
            this.GetComponent<AudioSource>().Play();
        }
        else if (this.gameObject.name == "Camera")
        {
            // Time.timeScale is global and GameControl leaves it at 0 on a loss, so the menu sets
            // it back to 1.
            Target = new Vector4(1, 1, 1, 1);
            Time.timeScale = 1;
        }
        else if (this.gameObject.name == "Cube(Clone)")
        {
            // Clones are named "Cube(Clone)" because Instantiate appends "(Clone)"; each one rises
            // toward a random x at height 15 while keeping its z.
            Finish = new Vector3(Random.Range(-4f, 4f), 15f, transform.position.z);
        }
        else if (this.gameObject.name == "Sound")
        {
            if (PlayerPrefs.GetString("Sound") == "no")
            {
                Elem[0].SetActive(false);
                Elem[1].SetActive(true);
            }
            else
            {
                Elem[1].SetActive(false);
                Elem[0].SetActive(true);
            }
        }
    }

    void Update()
    {
        if (this.gameObject.name == "Camera")
        {
            // A new target is picked only when the colour matches exactly; MoveTowards guarantees
            // this by moving at most 0.1 per second of distance and landing on the target.
            if (this.GetComponent<Camera>().backgroundColor == Target)
            {
                Target = new Vector4(Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), 1.0f);
                int count = Random.Range(3, 9);
                for (int j = 0; j < count; j++)
                {
                    // 3 to 8 cubes are stacked below view, 2.5 apart starting at y −9.
                    GameObject cube = Instantiate(Cube, new Vector3(Random.Range(-3f, 3f), -(j * 2.5f) - 9f, Random.Range(1f, 9f)), Quaternion.Euler(-20f, 47f, -20f));
                    cube.AddComponent<Home>();
                    cube.GetComponent<Home>().Mode = Random.Range(1, 5);
                    cube.GetComponent<Renderer>().material.color = new Vector4(Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), 1.0f);
                }
            }
            else
            {
                this.gameObject.GetComponent<Camera>().backgroundColor = Vector4.MoveTowards(this.gameObject.GetComponent<Camera>().backgroundColor, Target, Time.deltaTime * 0.1f);
            }
        }
        else if (this.gameObject.name == "Cube(Clone)")
        {
            if (this.transform.position.y > 12)
            {
                // Removed at y 12, before the height-15 target is reached.
                Destroy(this.gameObject);
            }
            if (this.Mode == 1)
            {
                this.transform.Rotate(Vector3.back);
            }
            if (this.Mode == 2)
            {
                this.transform.Rotate(Vector3.left);
            }
            if (this.Mode == 3)
            {
                this.transform.Rotate(Vector3.up);
            }
            if (this.Mode == 4)
            {
                this.transform.Rotate(Vector3.right);
            }
            this.transform.position = Vector3.MoveTowards(this.transform.position, Finish, Time.deltaTime * 2.3f);
        }
        else if (this.gameObject.name == "Play")
        {
            // Here Cube is the label showing Names[Mode], and that label's own Home.Cube shows
            // HS[Mode], so Mode must stay within 0 to 2.
            Cube.GetComponent<Text>().text = Names[Mode];
            Cube.GetComponent<Home>().Cube.GetComponent<Text>().text = string.Empty + HS[Mode];
        }
    }

    void OnMouseDown()
    {
        if (this.gameObject.name == "Play")
        {
            this.gameObject.GetComponent<Image>().color = new Vector4(0, 0, 0, 0.3529412f);
        }
    }
    void OnMouseUp()
    {
        if (this.gameObject.name == "Play")
        {
            this.gameObject.GetComponent<Image>().color = new Vector4(0, 0, 0, 0.03921569f);
        }
    }
    void OnMouseUpAsButton()
    {
        if (this.gameObject.name == "Play")
        {
            PlayerPrefs.SetInt("ModeNum", Mode);
            Application.LoadLevel("Main");
        }
        else if (this.gameObject.name == "Left")
        {
            // Left and Right point Cube at the Play object and cycle its Mode through 0, 1 and 2
            // with wrap-around.
            int mode = Cube.GetComponent<Home>().Mode;
            if (mode > 0)
            mode--;
            else if (mode == 0)
            mode = 2;
            Cube.GetComponent<Home>().Mode = mode;
        }
        else if (this.gameObject.name == "Right")
        {
            int mode = Cube.GetComponent<Home>().Mode;
            if (mode < 2)
            mode++;
            else if (mode == 2)
            mode = 0;
            Cube.GetComponent<Home>().Mode = mode;
        }
        else if (this.gameObject.name == "Sound")
        {
            if (PlayerPrefs.GetString("Sound") != "no")
            {
                PlayerPrefs.SetString("Sound", "no");
                Elem[0].SetActive(false);
                Elem[1].SetActive(true);
            }
            else
            {
                PlayerPrefs.SetString("Sound", "yes");
                Elem[1].SetActive(false);
                Elem[0].SetActive(true);
            }
        }

        // Runs for every named object, so each clickable object needs an AudioSource.
        if(PlayerPrefs.GetString("Sound") == "yes")
        this.GetComponent<AudioSource>().Play();
    }
}
