/*
 * Singleton that runs a game session. StartGame spawns the player and starts every spawner, and
 * Update scrolls the environment while a wave runs. A player death or a finished wave stops the
 * spawners and switches the menu state. WaveCounter counts finished waves, and Init resets it.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public AugmentData ActiveAugments;
    [SerializeField] private SpaceEnvironment Environment;
    [SerializeField] private GameObject BossUI;
    [SerializeField] private GameObject PlayerPrefab;
    [SerializeField] private EnemySpawner[] Spawners;
    [SerializeField] private AudioSystem AudioSystem;

    [HideInInspector]
    public PlayerShip Player;

    [HideInInspector]
    public Transform AimingMid;

    private bool m_isGameRunning;

    public int WaveCounter;

    public static GameManager Instance;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Later copies destroy their own GameObject, leaving Instance on the first one.
            Destroy(gameObject);
        }
        Init();
    }
    public void Init()
    {
        WaveCounter = 0;
        Environment.Init();
    }

    private void Update()
    {
        if (m_isGameRunning)
        {
            Environment.UpdateWorld();
        }
    }

    public void StartGame(AugmentData augments)
    {
        ActiveAugments = augments;
        m_isGameRunning = true;
        GameObject player = Instantiate(PlayerPrefab, transform);
        Player = player.transform.GetComponent<PlayerShip>();
        AimingMid = player.transform;
        Player.SetupShip(augments);
        // Each StartGame spawns a new player, so this listener is added to that player only.
        Player.OnDie.AddListener(GameOver);

        for (int i = 0; i < Spawners.Length; i++)
        {
            Spawners[i].BeginSpawning();
        }
    }

    private void GameOver()
    {
        m_isGameRunning = false;
        BossUI.SetActive(false);
        for (int i = 0; i < Spawners.Length; i++)
        {
            Spawners[i].StopWorking();
        }
        MenuLogic.Instance.SwitchToState(MenuState.EndLose);
        AudioSystem.StopIngameMusic();
        AudioSystem.PlayMenuMusic();
    }

    public void FinishedWave()
    {
        m_isGameRunning = false;
        // The player is destroyed here so the next StartGame can spawn a fresh one.
        Destroy(Player.gameObject);
        for (int i = 0; i < Spawners.Length; i++)
        {
            Spawners[i].StopWorking();
        }

        WaveCounter++;
        // WaveCounter starts at 0. Finishing waves 1 to 3 leads to Transition, and the fourth wave
        // makes it 4 and leads to EndWin.
        if (WaveCounter > 3)
        {
            MenuLogic.Instance.SwitchToState(MenuState.EndWin);
            AudioSystem.StopIngameMusic();
            AudioSystem.PlayMenuMusic();
        }
        else
        {
            MenuLogic.Instance.SwitchToState(MenuState.Transition);
        }
        
    }

    public void ShowBossUI()
    {
        BossUI.SetActive(true);
    }
}
