/*
 * Credits panel that shows the build's version string from Application.version, gives the Back
 * button focus whenever it is shown, and requests the main menu when Back is clicked.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CreditsPanel : MenuPanelBase
{
    [SerializeField]
    private TextMeshProUGUI VersionNumberText;

    [SerializeField]
    private Button BackButton;

    public override void Init()
    {
        m_state = MenuState.Credits;
        base.Init();
        VersionNumberText.text = Application.version;
        BackButton.onClick.AddListener(OnBackClicked);
    }

    private void OnBackClicked()
    {
        OnChangePanel.Invoke(MenuState.Main);
    }

    public override void Show()
    {
        base.Show();
        BackButton.Select();
    }
}
