/*
 * Serializable list of menu panels that initializes each one and re-raises any panel's change
 * request through its own OnPanelChange, so a single listener receives them all.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Holds the panel references and forwards their panel change events
/// </summary>

[System.Serializable]
public class PanelReferences
{
    [SerializeField]
    private MenuPanelBase[] Panels;

    [HideInInspector]
    public PanelEvent OnPanelChange = new PanelEvent();

    public void Init()
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].Init();
            // Each panel's Init finishes before its event is forwarded.
            Panels[i].OnChangePanel.AddListener(OnPanelChange.Invoke);
        }
    }

    public MenuPanelBase GetPanelByState(MenuState state)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            if(Panels[i].IsPanel(state))
            {
                return Panels[i];
            }
        }
        // Callers that go on to call Show or Hide on the null result will throw.
        Debug.LogError("Panel: " + state.ToString() + " not found!");
        return null;
    }
}
