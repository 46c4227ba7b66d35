/*
 * Builds and runs one level on a 15 by 15 grid. LevelConstr removes the previous level and lays
 * floor and border blocks. One of four generators then marks walls in an int matrix, those marks
 * become blocks, and the player, key, portal and enemies are placed. ModeNum is read from
 * PlayerPrefs in Awake and selects the rules: mode 0 moves to a new stage after each portal or
 * loss, mode 1 always uses the symmetric layout, and mode 2 uses the open layouts and keeps adding
 * enemies over time. GO and Pause together form the run state that Update, finish, pause and
 * resume read and change.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;

public class GameControl : MonoBehaviour
{
    public GameObject Block;
    /// <summary>
    /// Entries are used by position: 0 to 3 are enemy prefabs, 4 is the portal, 5 is the key, and
    /// the last entry is instantiated as the player.
    /// </summary>
    public GameObject[] Assets;
    public GameObject LoseSc;
    private GameObject Portal;
    private GameObject Key;
    public GameObject Player;
    public List<GameObject> Enemy;

    /// <summary>
    /// Indexed [x, z, layer]: layer 0 holds the floor tile, and layer 1 holds a border block, a
    /// wall slab or null for open floor. The portal search reads layer 1 to find free cells.
    /// </summary>
    public GameObject[,,] Level;
    /// <summary>
    /// With GO, this forms three states: running (GO true, Pause false), paused (GO false, Pause
    /// true), and built but not started (both false, as LevelConstr leaves them), in which pause()
    /// changes nothing and Update does not tick.
    /// </summary>
    public bool Pause = true;
    public bool GO = false;
    public int Deaths;
    public int Keys;
    private float Timer;
    /// <summary>
    /// Its meaning depends on ModeNum: stage counter in mode 0, seconds since Timer in mode 1, and
    /// the number of entries in Enemy in mode 2.
    /// </summary>
    public float StageNum;
    public int ModeNum;
    /// <summary>
    /// Static, so the count survives scene reloads; finish shows an ad on every fifth call, when
    /// one is ready.
    /// </summary>
    private static int advCount = 0;

    void Start()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID", false);
            Debug.Log(1);
        }
        LevelConstr();
    }

    void Update()
    {
        if (GO && Level != null)
        {
            // Timer is set only while it is 0, which is its initial value and the value resume
            // writes in mode 2, so the spawn clock restarts after each reset.
            if(Timer == 0)
            Timer = Time.time - (StageNum*3.0f);
            if (ModeNum == 1 && Timer != 0)
            StageNum = Time.time - Timer;
            // A further enemy spawns whenever Time.time reaches Timer plus 3 seconds per existing
            // enemy: with Timer 10 and one enemy, the second spawns at 13 and the third at 16.
            if (ModeNum == 2)
            {
                StageNum = Enemy.Count;
                if (Timer + StageNum * 3.0f <= Time.time)
                EnemyGen(1);                
            }
        }
    }
    
    void Awake()
    {
        // Awake runs before Start, so the mode chosen on the menu is in place before the first
        // LevelConstr; a missing key yields 0.
        ModeNum = PlayerPrefs.GetInt("ModeNum");
    }

    /// <summary>
    /// Ends a run: from the running state pause() sets timeScale to 0, GO false and Pause true, and
    /// the lose screen is shown.
    /// </summary>
    public void finish()
    {
        advCount += 1;
        Deaths++;
        pause();
        LoseSc.SetActive(true);
        if (ModeNum == 1)
        {
            // NextLevel subtracts these 100 right after its own call to finish, so the extra 100
            // stays only when finish is reached some other way.
            StageNum += 100;
        }
        if (Advertisement.IsReady() && advCount % 5 == 0)
        {
            Advertisement.Show();
        
        }
    }
    /// <summary>
    /// Reaching the portal starts the next stage in mode 0, ends the run with an unchanged score in
    /// mode 1, and does nothing in mode 2.
    /// </summary>
    public void NextLevel()
    {
        if (ModeNum == 0)
        {
            StageNum++;
            LevelConstr();
            if (PlayerPrefs.GetString("Sound") == "yes")
            this.GetComponent<AudioSource>().Play();
        }
        if (ModeNum == 1)
        {
            finish();
            StageNum -= 100;
        }
    }

    public void LevelConstr()
    {
        int x, y, z;       
        // Level is null only on the first call; after that every block, enemy, the portal, the key
        // and the player from the previous level are destroyed before the array is replaced.
        if (Level != null)
        {
            for (x = 0; x < Level.GetLength(0); x++)
            {
                for (y = 0; y < Level.GetLength(1); y++)
                {
                    for (z = 0; z < Level.GetLength(2); z++)
                    {
                        Destroy(Level[x, y, z]);
                        Level[x, y, z] = null;
                    }
                }
            }

            for (x = 0; x < Enemy.Count; x++)
            {
                Destroy(Enemy[x]);
            }
            Enemy.Clear();
            Destroy(Portal);
            Destroy(Key);
            Destroy(Player);
        }

        // Each channel is drawn from 0.1 to 1, so neither colour can be pure black; floors use the
        // first, walls and borders the second.
        Color PrimeColor = new Vector4(Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), 1.0f);
        Color SecondColor = new Vector4(Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), Random.Range(0.1f, 1.0f), 1.0f);

        Level = new GameObject[15, 15, 2]; 
        int i, j;
        for (i = 0; i < Level.GetLength(0); i++)
        {
            for (j = 0; j < Level.GetLength(1); j++)
            {
                Level[i, j, 0] = Instantiate(Block, new Vector3(1.0f * i, 0, 1.0f * j), Quaternion.identity);
                Level[i, j, 0].GetComponent<Renderer>().material.color = PrimeColor;
                // Cells on the far edges (x 14 or z 14) get full-height blocks at height 1.
                if (i == Level.GetLength(0) - 1 || j == Level.GetLength(1) - 1)
                {
                    Level[i, j, 1] = Instantiate(Block, new Vector3(1.0f * i, 1 , 1.0f * j), Quaternion.identity);
                    Level[i, j, 1].GetComponent<Renderer>().material.color = SecondColor;
                }
                // Cells on the near edges (x 0 or z 0) get low slabs, except corners (0,14) and
                // (14,0), which already have a tall block, so no cell is filled twice.
                if ((i == 0 && j != (Level.GetLength(1) - 1)) || (j == 0 && i != (Level.GetLength(0) - 1)))
                {
                    Level[i, j, 1] = Instantiate(Block, new Vector3(1.0f * i, 0.6f, 1.0f * j), Quaternion.identity);
                    Level[i, j, 1].GetComponent<Renderer>().material.color = SecondColor;
                    Level[i, j, 1].GetComponent<Transform>().localScale = new Vector3(0.992f, 0.192f, 0.992f);
                }             
            }
        }

        //Instantiate walls
        int[,] Matr = new int[Level.GetLength(0),  Level.GetLength(1)];
        // Codes used by every generator: 0 is open, 1 is a wall still to build, and 2 is a border
        // or carved passage. Because the border is 2, a check such as Matr[x + 1, y] == 1 fails at
        // the edge, and && then never evaluates Matr[x + 2, y] outside the array.
        for (i = 0; i < Matr.GetLength(0); i ++)
        {
            for (j = 0; j < Matr.GetLength(1); j++)
            {
                if (Level[i, j, 1] != null)
                {
                    Matr[i, j] = 2;
                }
                else
                {
                    Matr[i, j] = 0;
                }
            }
        }

        // Values 1 to 6 give Labirint with chance 1/3, Rooms or Symmetra with 1/6 each, and Other
        // with 1/3; modes 1 and 2 override the draw.
        int ModLevel = Random.Range(1, 7);
        if (ModeNum == 1)
        ModLevel = 4;
        else if (ModeNum == 2)
        ModLevel = 5;
        if (ModLevel < 3)
        Labirint(Matr);
        if (ModLevel == 3)
        Rooms(Matr);
        if (ModLevel == 4)
        Symmetra(Matr);
        if (ModLevel > 4)
        Other(Matr);

        // Only interior cells 1 to 13 are built, so any 1 a generator writes on the border, such
        // as Other setting Matr[0, 2], has no effect.
        for (i = 1; i < Matr.GetLength(0) - 1; i++)
        {
            for (j = 1; j < Matr.GetLength(1) - 1; j++)
            {
                if (Matr[i, j] == 1)
                {
                    Level[i, j, 1] = Instantiate(Block, new Vector3(1.0f * i, 0.6f, 1.0f * j), Quaternion.identity);
                    Level[i, j, 1].GetComponent<Renderer>().material.color = SecondColor;
                    Level[i, j, 1].GetComponent<Transform>().localScale = new Vector3(0.992f, 0.192f, 0.992f);
                }
            }
        }

        //instantiante key
        if (ModLevel == 4)
        {
            Keys = 1;
        }
        else
        {
            Keys = Random.Range(2, 6);
        }
        if (ModeNum == 0 && StageNum == 0)
        Keys = 1;
        if (ModeNum == 2)
        Keys = 0;
        GO = false;
        Player = Instantiate(Assets[Assets.Length - 1]);
        if (ModeNum != 2)
        {
            Key = Instantiate(Assets[5]);
            // Integer halving puts the key on the centre cell (7, 7).
            Key.transform.position = new Vector3(Level.GetLength(0) / 2 , Assets[5].transform.position.y , Level.GetLength(1) / 2);
            Key.GetComponent<Objects>().Game = this.gameObject;
            //instanitate portal
            if (ModLevel != 4)
            {
                int PortalX = 0;
                int PortalY = 0;
                // The search starts at (0, 0), which always holds a border slab, so at least one
                // random interior cell is drawn; it repeats until a cell has no block in layer 1.
                while (Level[PortalX, PortalY, 1] != null)
                {
                    PortalX = Random.Range(1, Level.GetLength(0) - 1);
                    PortalY = Random.Range(1, Level.GetLength(1) - 1);

                }
                Portal = Instantiate(Assets[4], new Vector3(PortalX, Assets[4].transform.position.y, PortalY), Quaternion.identity);
            }
            // For ModLevel 4 this is the portal that Symmetra created.
            Portal.GetComponent<Objects>().Game = this.gameObject;           
        }
        //instantiate Enemy
        EnemyGen(ModLevel);
        // Resets a timeScale of 0 left by an earlier finish, while leaving GO false until the run
        // is started.
        Pause = false;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Randomized depth-first carving. Cells with two odd coordinates are rooms, and every cell
    /// with an even coordinate starts as wall. The stack holds the room path back to (1, 1): a step
    /// opens the wall toward a room two cells away that is still 0, marks both cells 2 and pushes
    /// the new room, and a room with no such neighbour is popped.
    /// </summary>
    private void Labirint(int [,]Matr)
    {
        int x, y;
        for (x = 1; x < Matr.GetLength(0)-1; x++)
        {
            for (y = 1; y < Matr.GetLength(1)-1; y++)
            {
                // On the 15-wide grid this leaves the 7 by 7 rooms at coordinates 1, 3, … 13.
                if (x % 2 == 0 || y % 2 == 0)
                {
                    Matr[x, y] = 1;
                }
            }
        }

        x = 1;
        y = 1;
        Stack<int[]> Graph = new Stack<int[]>();
        bool canCarve = true;
        bool Done = false;
        Graph.Push(new int [2] {x, y});

        while (Done == false)
        {
            x = Graph.Peek()[0];
            y = Graph.Peek()[1];
            canCarve = false;
            int direction;
            // One direction is drawn each pass. Exits that exist but were not chosen still set
            // canCarve, so the same cell is retried instead of popped; it is popped only once none
            // of its neighbours are unvisited.
            direction = Random.Range(1, 5);
            if (Matr[x + 1, y] == 1 && Matr[x + 2, y] == 0)
            {
                if (direction == 1)
                {
                    Matr[x + 1, y] = 2;
                    Matr[x + 2, y] = 2;
                    Graph.Push(new int[2] { x + 2, y });
                }
                canCarve = true;
            }
            if (Matr[x, y + 1] == 1 && Matr[x, y + 2] == 0)
            {
                if (direction == 2)
                {
                    Matr[x, y + 1] = 2;
                    Matr[x, y + 2] = 2;
                    Graph.Push(new int[2] { x, y + 2 });
                }
                canCarve = true;
            }
            if (Matr[x - 1, y] == 1 && Matr[x - 2, y] == 0)
            {
                if (direction == 3)
                {   
                    Matr[x - 1, y] = 2;
                    Matr[x - 2, y] = 2;
                    Graph.Push(new int[2] { x - 2, y });
                }
                canCarve = true;
            }
            if (Matr[x, y - 1] == 1 && Matr[x, y - 2] == 0)
            {
                if (direction == 4)
                {
                    Matr[x, y - 1] = 2;
                    Matr[x, y - 2] = 2;
                    Graph.Push(new int[2] { x, y - 2 });
                }
                canCarve = true;
            }
            if (canCarve == false)
            {
                Graph.Pop();
                if (Graph.Count == 0)
                {
                    Done = true;
                }
            }

        }  
    }

    /// <summary>
    /// Draws concentric square rings, then opens one cell in each ring. Ring i = 2 covers 2 to 12,
    /// i = 4 covers 4 to 10, and i = 6 covers 6 to 8 around the centre cell where the key goes. For
    /// i = 8 and 10 no j satisfies the test, so they add nothing.
    /// </summary>
    private void Rooms(int[,] Matr)
    {
        for (int i = 2; i < Matr.GetLength(0) - 2; i += 2)
        {
            for (int j = 2; j < Matr.GetLength(1) - 2; j++)
            {
                // j >= i and j < 15 - i restricts writes to the sides of ring i; each pass writes
                // the two near sides and the two far sides at 14 - i.
                if (j >= i && j < Matr.GetLength(0) - i)
                {
                    Matr[i, j] = 1;
                    Matr[j, i] = 1;
                    Matr[Matr.GetLength(0) - i - 1, j] = 1;
                    Matr[j, Matr.GetLength(1) - i - 1] = 1;
                }
            }
            // Only rings 2, 4 and 6 get a door. EmptyBlock runs from i + 1 to 12 - i, which keeps
            // the door off the ring corners; for i = 6 the range collapses to 7, the middle of a
            // side.
            if (i < Matr.GetLength(0) / 2)
            {
                int EmptyBlock = Random.Range(i + 1, Matr.GetLength(0) - i - 2);
                if (EmptyBlock == i)
                EmptyBlock += Random.Range(-1, 2);
                // Values 1 to 8 in pairs choose one of the four sides, each with chance 1/4.
                int side = Random.Range(1, 9);
                if (side < 3)
                Matr[EmptyBlock, i] = 0;
                else if (side < 5)
                Matr[i, EmptyBlock] = 0;
                else if (side < 7)
                Matr[Matr.GetLength(0) - i - 1, EmptyBlock] = 0;
                else if (side < 9)
                Matr[EmptyBlock, Matr.GetLength(1) - 1 - i] = 0;
            }
        }
    }

    /// <summary>
    /// Carves one unbranching path from (1,1) over the same grid as Labirint. Heading turns to the
    /// next direction only once the current one is blocked. With SymType 2 each step is mirrored
    /// through the centre, and the portal sits at the far corner (13,13).
    /// </summary>
    private void Symmetra(int[,] Matr)
    {
        int Heading = 0;
        int x, y;
        for (x = 1; x < Matr.GetLength(0) - 1; x++)
        {
            for (y = 1; y < Matr.GetLength(1) - 1; y++)
            {
                if (x % 2 == 0 || y % 2 == 0)
                {
                    Matr[x, y] = 1;
                }
            }
        }
        // SymType 1 places the portal on the centre cell; SymType 2 mirrors the walk, and mode 1
        // always uses it.
        int SymType = Random.Range(1, 3);
        if (ModeNum == 1)
        SymType = 2;
        if (SymType == 1)
        Portal =  Instantiate(Assets[4], new Vector3(Level.GetLength(0) / 2, Assets[4].transform.position.y, Level.GetLength(1) / 2), Quaternion.identity);
        else
        {
            // Marking (13, 13) as 2 keeps the main walk from treating it as unvisited, and it is
            // where the mirrored path begins.
            Matr[Matr.GetLength(0) - 2, Matr.GetLength(1) - 2] = 2;
            Portal = Instantiate(Assets[4], new Vector3(Level.GetLength(0) - 2, Assets[4].transform.position.y, Level.GetLength(1) - 2), Quaternion.identity);
        }
        
        int a, b;
        a = 1;
        b = 1;
        Matr[a, b] = 2;
        bool Done = false;
        bool canCarve = false;
        Heading = 1;
        while (Done == false)
        {
            canCarve = false;
            // Directions are tested in the order +x, +z, −x, −z. A blocked direction advances
            // Heading to the next, so the walk goes straight until blocked and then turns, and it
            // may move more than once in a pass.
            if (Matr[a + 1, b] == 1 && Matr[a + 2, b] == 0)
            {
                if (Heading == 1)
                {
                    Matr[a + 1, b] = 2;
                    Matr[a + 2, b] = 2;
                    if (SymType == 2)
                    {
                        // A cell (x, y) mirrors to (14 - x, 14 - y): from a = 1, b = 1 the step
                        // opens (2,1) and (3,1), and these lines open (12,13) and (11,13).
                        Matr[Matr.GetLength(0) -a - 2, Matr.GetLength(1) -b - 1] = 2;
                        Matr[Matr.GetLength(0) -a - 3, Matr.GetLength(1) -b - 1] = 2;
                    }
                    a += 2;
                }
                canCarve = true;
            }
            else
            {
                Heading = 2;
            }
            if (Matr[a, b + 1] == 1 && Matr[a, b + 2] == 0)
            {
                if (Heading == 2)
                {
                    Matr[a, b + 1] = 2;
                    Matr[a, b + 2] = 2;
                    if (SymType == 2)
                    {
                        Matr[Matr.GetLength(0) - a - 1, Matr.GetLength(1) - b - 2] = 2;
                        Matr[Matr.GetLength(0) - a - 1, Matr.GetLength(1) - b - 3] = 2;
                    }
                    b += 2;
                }
                canCarve = true;
            }
            else
            {
                Heading = 3;
            }
            if (Matr[a - 1, b] == 1 && Matr[a - 2, b] == 0)
            {
                if (Heading == 3)
                {
                    Matr[a - 1, b] = 2;
                    Matr[a - 2, b] = 2;
                    if (SymType == 2)
                    {
                        Matr[Matr.GetLength(0) -a, Matr.GetLength(1) -b - 1] = 2;
                        Matr[Matr.GetLength(0) -a + 1, Matr.GetLength(1) -b - 1] = 2;
                    }
                    a -= 2;
                }
                canCarve = true;
            }
            else
            {
                Heading = 4;
            }
            if (Matr[a, b - 1] == 1 && Matr[a, b - 2] == 0)
            {
                if (Heading == 4)
                {
                    Matr[a, b - 1] = 2;
                    Matr[a, b - 2] = 2;
                    if (SymType == 2)
                    {
                        Matr[Matr.GetLength(0) - a - 1, Matr.GetLength(1) - b] = 2;
                        Matr[Matr.GetLength(0) - a - 1, Matr.GetLength(1) - b + 1] = 2;
                    }
                    b -= 2;
                }
                canCarve = true;
            }
            else
            {
                Heading = 1;
            }
            // The walk stops at the first dead end; nothing is popped or revisited, so the result
            // is a single path.
            if (canCarve == false)
            {
                Done = true;
            }

        }
        // With chance 1/2 the layout is mirrored across the diagonal; both portal cells, (7,7) and
        // (13,13), lie on that diagonal and stay in place.
        if (Random.Range(1, 3) == 1)
        {
            int[,] Transposed = new int[Matr.GetLength(0), Matr.GetLength(1)];
            for (int i = 0; i < Transposed.GetLength(0); i++)
            {
                for (int j = 0; j < Transposed.GetLength(1); j++)
                {
                    Transposed[i, j] = Matr[j, i];
                }
            }
            for (int i = 0; i < Transposed.GetLength(0); i++)
            {
                for (int j = 0; j < Transposed.GetLength(1); j++)
                {
                    Matr[i, j] = Transposed[i, j];
                }
            }
        }
    }

    /// <summary>
    /// Fills an open arena: layout 1 places pillars, layout 2 places pillars plus corner hooks, and
    /// layout 3 places random line segments, followed by a pass that breaks up enclosed spots.
    /// </summary>
    private void Other(int[,] Matr)
    {
        int layout = Random.Range(1, 4);
        for(int i = 0; i < Matr.GetLength(0) - 1; i++)
        {
            for (int j = 0; j < Matr.GetLength(1) - 1; j++)
            {
                if (layout == 1 && i % 2 == 0 && j % 2 == 0)
                {
                    Matr[i, j] = 1;
                }
                else if (layout == 2)
                {
                    if (i % 2 == 0 && j % 2 == 0)
                    {
                        Matr[i, j] = 1;
                        // On the diagonal below the centre, hooks are added in all four corners:
                        // for i = 2 these are (3,2), (2,3), (11,12), (12,11), (11,2), (12,3),
                        // (2,11) and (3,12).
                        if (i < Matr.GetLength(0) / 2 && i == j)
                        {
                            Matr[i + 1, j] = 1;
                            Matr[i, j + 1] = 1;
                            Matr[Matr.GetLength(0) -i - 2, Matr.GetLength(1) -j - 1] = 1;
                            Matr[Matr.GetLength(0) -i - 1, Matr.GetLength(1) -j - 2] = 1;
                            Matr[Matr.GetLength(0) -i - 2, j] = 1;
                            Matr[Matr.GetLength(0) -i - 1, j + 1] = 1;
                            Matr[i, Matr.GetLength(1) -j - 2] = 1;
                            Matr[i + 1, Matr.GetLength(1) -j - 1] = 1;
                        }
                    }
                }
                else if (layout == 3)
                {
                    // A coin is drawn for each cell, so the cell becomes part of a row segment
                    // (even i) or a column segment (even j); both skip the two outer cells.
                    if (Random.Range(1, 3) == 1)
                    {
                        if (i % 2 == 0 && j > 1 && j < Matr.GetLength(1) - 2)
                        Matr[i, j] = 1;
                    }
                    else
                    {
                        if (j % 2 == 0 && i > 1 && i < Matr.GetLength(0) - 2)
                        Matr[i, j] = 1;
                    }
                }
            }
        }

        //Results
        if (layout == 3)
        {
            for(int i = 2; i < Matr.GetLength(0) - 2; i++ )
            {
                for (int j = 2; j < Matr.GetLength(1) - 2; j++)
                {
                    // A cell with three or four wall neighbours has two opposite neighbours
                    // opened, chosen at random as horizontal or vertical.
                    int walls = 0;
                    if (Matr[i - 1, j] == 1)
                    walls++;
                    if (Matr[i, j - 1] == 1)
                    walls++;
                    if (Matr[i + 1, j] == 1)
                    walls++;
                    if (Matr[i, j + 1] == 1)
                    walls++;
                    if (walls >= 3)
                    {
                        if (Random.Range(1,3) == 1)
                        {
                            Matr[i, j - 1] = 0;
                            Matr[i, j + 1] = 0;
                        }
                        else
                        {
                            Matr[i - 1, j] = 0;
                            Matr[i + 1, j] = 0;
                        }
                    }
                }
            }
        }
        if (layout == 2)
        {
            // For i = 6 the hooks wall all four neighbours of the centre (7,7); opening (7,6) and
            // (7,8), or (6,7) and (8,7), makes the key cell reachable again.
            int half = Matr.GetLength(0) / 2;
            int halfy = Matr.GetLength(1) / 2;
            if (Random.Range(1, 3) == 1)
            {
                Matr[half, halfy - 1] = 0;
                Matr[half, halfy + 1] = 0;
            }
            else
            {
                Matr[half - 1, halfy] = 0;
                Matr[half + 1, halfy] = 0;
            }
        }
    }
    
    /// <summary>
    /// Gen is ModLevel when called from LevelConstr and 1 when called from Update; only the block
    /// for the current ModeNum runs.
    /// </summary>
    private void EnemyGen(int Gen)
    {
        if (ModeNum == 0)
        {
            int NumEnem;
            if (StageNum == 0)
            NumEnem = 1;
            else
            NumEnem = Random.Range(2, 5);
            while (Enemy.Count < NumEnem)
            {
                // z from 1 to 40 gives Assets[0] with chance 1/2, Assets[1] with 2/5, Assets[3]
                // with 1/20, and Assets[2] with 1/20.
                int z = Random.Range(1, 41);
                if (z <= 20)
                {
                    Enemy.Add(Instantiate(Assets[0], new Vector3(1.0f * Random.Range(1, Level.GetLength(0) - 1), Assets[0].transform.position.y, 1.0f * Random.Range(1, Level.GetLength(0) - 1)), Quaternion.identity));
                    Enemy[Enemy.Count - 1].GetComponent<Monsters>().Game = this.gameObject;
                    Enemy[Enemy.Count - 1].GetComponent<Monsters>().Speed = Random.Range(2.0f, 3.0f);
                }
                else if (z <= 36)
                {
                    // Unlike the other enemies, this prefab keeps the position stored in the
                    // prefab.
                    Enemy.Add(Instantiate(Assets[1]));
                    Enemy[Enemy.Count - 1].GetComponent<Monsters>().Game = this.gameObject;
                    Enemy[Enemy.Count - 1].GetComponent<Monsters>().Speed = Random.Range(2.0f, 3.0f);
                }
                else if (z <= 38)
                {
                    // Placed at (30, 30), twice the grid size, outside the grid.
                    Enemy.Add(Instantiate(Assets[3], new Vector3(Level.GetLength(0) * 2, Assets[3].transform.position.y, Level.GetLength(1) * 2), Quaternion.identity));
                    Enemy[Enemy.Count - 1].GetComponent<Monsters>().Game = this.gameObject;
                    Enemy[Enemy.Count - 1].GetComponent<Monsters>().Speed = Random.Range(1.0f, 2.0f);
                }
                else if(Gen > 4 && z > 38)
                {
                    if(Random.Range(1,3) == 1)
                    {
                        Enemy.Add(Instantiate(Assets[2], new Vector3(1.0f*Random.Range(1,Level.GetLength(0) - 1), Assets[2].transform.position.y,0), Quaternion.identity));
                    }
                    else
                    {
                        Enemy.Add(Instantiate(Assets[2], new Vector3(0, Assets[2].transform.position.y, 1.0f*Random.Range(1, Level.GetLength(0) - 1)), Quaternion.identity));
                    }
                    Enemy[Enemy.Count - 1].GetComponent<Monsters>().Game = this.gameObject;
                    Enemy[Enemy.Count - 1].GetComponent<Monsters>().Speed = Random.Range(2.0f, 4.0f);
                }
            }
            // One Assets[3] enemy is added on top of the counted ones, so mode 0 levels have
            // NumEnem + 1 enemies, or NumEnem + 2 in the symmetric layout.
            Enemy.Add(Instantiate(Assets[3], new Vector3(Level.GetLength(0) * 2, Assets[3].transform.position.y, Level.GetLength(1) * 2), Quaternion.identity));
            Enemy[Enemy.Count - 1].GetComponent<Monsters>().Game = this.gameObject;
            Enemy[Enemy.Count - 1].GetComponent<Monsters>().Speed = Random.Range(1.0f, 2.0f);
            if (Gen == 4)
            {
                Enemy.Add(Instantiate(Assets[2], new Vector3(0, Assets[2].transform.position.y, 1), Quaternion.identity));
                Enemy[Enemy.Count - 1].GetComponent<Monsters>().Game = this.gameObject;
                Enemy[Enemy.Count - 1].GetComponent<Monsters>().Speed = Random.Range(2.0f, 4.0f);
            }
        }
        if (ModeNum == 1)
        {
            Enemy.Add(Instantiate(Assets[2], new Vector3(0, Assets[2].transform.position.y, 1), Quaternion.identity));
            Enemy[Enemy.Count - 1].GetComponent<Monsters>().Game = this.gameObject;
            Enemy[Enemy.Count - 1].GetComponent<Monsters>().Speed = Random.Range(4.0f, 6.0f);
        }
        if (ModeNum == 2)
        {
            // Spawns only within cells 3 to 11, keeping new enemies at least two cells from the
            // player's reset cell (1, 1).
            Enemy.Add(Instantiate(Assets[0], new Vector3(1.0f * Random.Range(3, Level.GetLength(0) - 3), Assets[0].transform.position.y, 1.0f * Random.Range(3, Level.GetLength(0) - 3)), Quaternion.identity));
            Enemy[Enemy.Count - 1].GetComponent<Monsters>().Game = this.gameObject;
            Enemy[Enemy.Count - 1].GetComponent<Monsters>().Speed = Random.Range(2.0f, 5.0f);
        }
    }
    /// <summary>
    /// Toggles only between running and paused; in the built-but-not-started state both flags are
    /// false and the call does nothing.
    /// </summary>
    public void pause()
    {
        if ((GO && !Pause) || (!GO && Pause))
        {
            if (Pause)
            {
                Time.timeScale = 1;
                if (!GO)
                GO = true;
                Pause = false;
            }
            else
            {
                Time.timeScale = 0;
                GO = false;
                Pause = true;
            }
        }
    }

    /// <summary>
    /// After a loss, pause() returns to running. Mode 2 then resets the score clock and the player
    /// and drops back to built-but-not-started, so Timer is set afresh when GO is next true. Mode 0
    /// builds a new level instead.
    /// </summary>
    public void resume()
    {
        LoseSc.SetActive(false);
        pause();
        if (ModeNum == 2)
        {
            Deaths = 0;
            Timer = 0;
            Player.transform.position = new Vector3(1, Player.transform.position.y, 1);
            GO = false;
            Pause = false;
            Player.GetComponentInChildren<Light>().range = 2;
        }
        if (ModeNum == 0)
        {
            LevelConstr();
        }
    }
}
