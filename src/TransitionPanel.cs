/*
 * Between waves, shows the current augments, three generated rewards and a preview of the
 * resulting setup. Show copies the active augments into a working list; picking a reward replaces
 * the entry of the same category and refreshes the preview. Play starts the game with that working
 * list, so picks never touch GameManager.Instance.ActiveAugments.Augments directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class TransitionPanel : MenuPanelBase
{
    [SerializeField] private Button PlayButton;
    [SerializeField] private AugmentRewardGenerator RewardGenerator;
    [SerializeField] private Button FirstReward;
    [SerializeField] private Button SecondReward;
    [SerializeField] private Button ThirdReward;

    [SerializeField] private TransitionEntry InUse;
    [SerializeField] private TransitionEntry Rewards;
    [SerializeField] private TransitionEntry NewSetup;

    private AugmentData m_dataBefore;
    private AugmentData m_rewards;
    /// <summary>
    /// Working copy edited by reward picks; rebuilt on every Show, so picks from an earlier visit
    /// are dropped.
    /// </summary>
    private List<AugmentSO> m_internalData; 

    public override void Init()
    {
        m_state = MenuState.Transition;
        base.Init();

        PlayButton.onClick.AddListener(OnPlayClicked);
        FirstReward.onClick.AddListener(FirstRewardClicked);
        SecondReward.onClick.AddListener(SecondRewardClicked);
        ThirdReward.onClick.AddListener(ThirdRewardClicked);
        
    }

    public override void Show()
    {
        base.Show();
        PlayButton.Select();

        m_dataBefore = GameManager.Instance.ActiveAugments;
        m_internalData = new List<AugmentSO>();
        for (int x = 0; x < GameManager.Instance.ActiveAugments.Augments.Count; x++)
        {
            m_internalData.Add(GameManager.Instance.ActiveAugments.Augments[x]);
        }
        // Rewards use WaveCounter minus one (a counter of 3 generates for 2) and the augments
        // already held.
        var rewards = RewardGenerator.GenerateRewards(GameManager.Instance.WaveCounter-1, m_dataBefore.Augments);

        m_rewards = new AugmentData(rewards);

        InUse.FillTransitionAugmentImages(m_dataBefore);
        Rewards.FillTransitionAugmentImages(new AugmentData(rewards));
        ShowNewSetup();
        
    }

    /// <summary>
    /// Each reward button reads a fixed index, so the generator must return at least three rewards.
    /// </summary>
    private void FirstRewardClicked()
    {
        ChangeSpecificAugment(m_rewards.Augments[0]);
    }
    private void SecondRewardClicked()
    {
        ChangeSpecificAugment(m_rewards.Augments[1]);
    }
    private void ThirdRewardClicked()
    {
        ChangeSpecificAugment(m_rewards.Augments[2]);
    }

    /// <summary>
    /// Replaces every entry whose Category matches; if none matches, the list is unchanged and the
    /// pick has no effect.
    /// </summary>
    private void ChangeSpecificAugment(AugmentSO augment)
    {
        for (int i = 0; i < m_internalData.Count; i++)
        {
            if (m_internalData[i].Category == augment.Category)
            {
                m_internalData[i] = augment;
            }
        }
        ShowNewSetup();
    }


    /// <summary>
    /// Builds a fresh AugmentData from the working list each time, so the preview reflects every
    /// pick so far.
    /// </summary>
    private void ShowNewSetup()
    {
        NewSetup.FillTransitionAugmentImages(new AugmentData(m_internalData));
    }

    private void OnPlayClicked()
    {
        OnChangePanel.Invoke(MenuState.None);
        GameManager.Instance.StartGame(new AugmentData(m_internalData));
        
    }
}
