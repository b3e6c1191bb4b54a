/*
 * Title panel whose play button leaves the menu, starts a run at wave zero with the
 * StartingAugments asset, and swaps the menu music for in-game music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class StartPanel : MenuPanelBase
{
    [SerializeField] private Button PlayButton;
    [SerializeField] private AudioSystem AudioSystem;
    [SerializeField] private AugmentData StartingAugments;
    public override void Init()
    {
        m_state = MenuState.Start;
        base.Init();
        PlayButton.onClick.AddListener(OnPlayClicked);
    }

    private void OnPlayClicked()
    {
        // The panel change is requested before the game starts and the music changes.
        OnChangePanel.Invoke(MenuState.None);
        // A run from the title panel starts at the first wave.
        GameManager.Instance.WaveCounter = 0;
        GameManager.Instance.StartGame(StartingAugments);
        AudioSystem.StopMenuMusic();
        AudioSystem.PlayIngameMusic();
    }

    public override void Show()
    {
        base.Show();
        // Play is selected each time the panel is shown, so it has focus first.
        PlayButton.Select();
    }
}
