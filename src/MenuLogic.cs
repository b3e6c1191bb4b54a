/*
 * Single menu controller that shows one panel per MenuState. Awake registers the instance,
 * initializes every panel through PanelReferences and subscribes to their change requests. Start
 * opens the main menu, and SwitchToState shows the requested panel, hides the previous one and
 * toggles the background and title logo.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//Handles panel changing

public class PanelEvent : UnityEvent<MenuState>
{}

public class MenuLogic : MonoBehaviour
{
    public static MenuLogic Instance { get; private set; }

    [SerializeField]
    private PanelReferences PanelReferences;

    [SerializeField]
    private Image Background;

    [SerializeField]
    private GameObject TitelLogo;

    private MenuState m_actualMenuState;
    
    private void Awake() 
    {
        // A second instance destroys its own object.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        PanelReferences.Init();
        PanelReferences.OnPanelChange.AddListener(SwitchToState);
    }

    private void Start()
    {
        SwitchToState(MenuState.Main);
    }

    public void SwitchToState(MenuState stateToSwitchTo)
    {
        if(stateToSwitchTo != MenuState.None)
        {
            Background.enabled = true;
            // The logo stays hidden for Start, Transition and both end states, and shows for every
            // other menu.
            if(stateToSwitchTo == MenuState.Start || stateToSwitchTo == MenuState.EndWin || stateToSwitchTo == MenuState.Transition || stateToSwitchTo == MenuState.EndLose)
            {
                TitelLogo.SetActive(false);
            }
            else
            {
                TitelLogo.SetActive(true);
            }

            PanelReferences.GetPanelByState(stateToSwitchTo).Show();
        }
        else
        {
            Background.enabled = false;
            TitelLogo.SetActive(false);
        }

        // The new panel is shown before the old one is hidden, and asking for the current state
        // again re-runs Show without any Hide. Switching to None shows nothing and only hides the
        // previous panel.
        if (m_actualMenuState != stateToSwitchTo)
        {
            if (m_actualMenuState != MenuState.None)
            {
                PanelReferences.GetPanelByState(m_actualMenuState).Hide();
            }
            m_actualMenuState = stateToSwitchTo;
        }
    }
}
