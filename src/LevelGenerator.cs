/*
 * Extends the level ahead of the player by chaining prefab blocks. Each frame, while fewer than
 * BlocksNumber objects tagged In exist, it reads the position of an object tagged Out, destroys
 * that marker and places a new block there; once the count is reached it places one boss block
 * instead. It also replaces one EnemySpawner-tagged marker per frame with a random enemy.
 * Challenge blocks are drawn without repeats until all have been used.
 */
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    [SerializeField] private bool active = true;

    [SerializeField] private GameObject[] BlocksWithChallenge;
    [SerializeField] private GameObject[] BlocksForConnect;
    [SerializeField] private GameObject[] BossBlocks;
    [SerializeField] private GameObject[] AugmentationBlocks;

    [SerializeField] private GameObject[] Enemies;
    [SerializeField] private bool RandomAng = true;
    [SerializeField] private int BlocksNumber = 5;

    private bool ChallengeType;
    /// <summary>
    /// Local to the generator, not Global.BossRoom: it lets the boss block appear only once.
    /// </summary>
    private bool BossRoom;
    private bool AugmentationRoom;

    private int[] UsedBlocks;
    /// <summary>
    /// Number of filled slots at the front of UsedBlocks.
    /// </summary>
    private int UsedCount;

    private GameObject Out;
    private GameObject EnemySpawner;

    private float x, y, z;

    // Start is called before the first frame update
    void Start()
    {
        ChallengeType = true;
        BossRoom = false;
        // UsedBlocks holds indices of challenge blocks already used in this cycle; -1 marks an empty
        // slot.
        UsedBlocks = new int[BlocksWithChallenge.Length];
        for (int i = 0; i < UsedBlocks.Length; ++i) UsedBlocks[i] = -1;
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            GameObject[] InBlocks = GameObject.FindGameObjectsWithTag("In");

            // Example: with BlocksNumber 5, one block is added per frame until five In objects
            // exist; after that only the boss block can come.
            if (InBlocks.Length < BlocksNumber)
            {
                if (ChallengeType)
                {
                    // An Out-tagged object has to exist here; its position becomes the new block's
                    // origin.
                    Out = GameObject.FindGameObjectWithTag("Out");
                    x = Out.transform.position.x;
                    y = Out.transform.position.y;
                    z = Out.transform.position.z;

                    Destroy(Out);

                    int BlockIndex = UnityEngine.Random.Range(0, BlocksWithChallenge.Length);
                    // If the roll is already in the history, roll again and restart the scan:
                    // setting i to -1 makes the loop resume at 0 after its increment. Example with
                    // three blocks and history [0, 2, -1]: a roll of 2 matches, a reroll of 1
                    // passes, and the history becomes [0, 2, 1].
                    for (int i = 0; i < UsedCount; ++i)
                    {
                        if (UsedBlocks[i] == BlockIndex)
                        {
                            BlockIndex = UnityEngine.Random.Range(0, BlocksWithChallenge.Length);
                            i = -1;
                            // This walk over the filled slots reaches the array's last index only
                            // when UsedCount equals its length. It then wipes the history and sets
                            // UsedCount to 0, which also ends the outer scan, so the reroll is
                            // kept without being checked.
                            for (int j = 0; j < UsedCount; ++j)
                            { 
                                if (UsedBlocks[j] != -1)
                                {
                                    if (j == UsedBlocks.Length - 1)
                                    {
                                        for (int t = 0; t < UsedBlocks.Length; ++t) UsedBlocks[t] = -1;
                                        UsedCount = 0;
                                    }
                                }
                                else
                                    j = UsedCount;
                            }
                        }
                    }

                    // The history is cleared only once every challenge block has been used.
                    UsedBlocks[UsedCount] = BlockIndex;
                    UsedCount++;

                    Instantiate(BlocksWithChallenge[BlockIndex], new Vector3(x, y, z), Quaternion.identity);
                }
                else
                {
                    Out = GameObject.FindGameObjectWithTag("Out");
                    x = Out.transform.position.x;
                    y = Out.transform.position.y;
                    z = Out.transform.position.z;

                    Destroy(Out);

                    int BlockIndex = UnityEngine.Random.Range(0, BlocksForConnect.Length);
                    Instantiate(BlocksForConnect[BlockIndex], new Vector3(x, y, z), Quaternion.identity);
                }
            }
            else
            {
                if (!BossRoom)
                {
                    Out = GameObject.FindGameObjectWithTag("Out");
                    x = Out.transform.position.x;
                    y = Out.transform.position.y;
                    z = Out.transform.position.z;

                    Destroy(Out);

                    int BlockIndex = UnityEngine.Random.Range(0, BossBlocks.Length);
                    Instantiate(BossBlocks[BlockIndex], new Vector3(x, y, z), Quaternion.identity);

                    BossRoom = !BossRoom;
                }              
            }

            // FindGameObjectWithTag returns null when no spawner marker exists, so the next line
            // throws and the empty catch skips enemy spawning for this frame.
            try
            {
                EnemySpawner = GameObject.FindGameObjectWithTag("EnemySpawner");
                x = EnemySpawner.transform.position.x;
                y = EnemySpawner.transform.position.y;
                z = EnemySpawner.transform.position.z;

                Destroy(EnemySpawner);

                int EnemyIndex = UnityEngine.Random.Range(0, Enemies.Length);

                if (!RandomAng)
                {
                    Instantiate(Enemies[EnemyIndex], new Vector3(x, y, z), Quaternion.identity);
                }
                else
                {
                    // Integer Random.Range gives a whole-degree angle from 0 to 359.
                    int Rnd = UnityEngine.Random.Range(0, 360);
                    Instantiate(Enemies[EnemyIndex], new Vector3(x, y, z), Quaternion.AngleAxis(Rnd, Vector3.forward));
                }
            }
            catch
            {

            }
        }
    }
}
