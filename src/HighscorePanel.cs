/*
 * Keeps a fixed-length list of the fastest times and mirrors it into the row widgets. Init seeds
 * the list from the rows' own inspector data, in row order, and redraws it. CheckNewEntry inserts
 * a faster time in its place and pushes the slowest one off the end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HighscorePanel : MenuPanelBase
{
    [SerializeField]
    private List<HighscoreEntry> Entries;

    [SerializeField]
    private Button BackButton;

    private List<HighscoreData> m_internalHighscore;

    public override void Init()
    {
        m_state = MenuState.Highscore;
        base.Init();
        BackButton.onClick.AddListener(OnBackClicked);
        m_internalHighscore = new List<HighscoreData>();
        for (int i = 0; i < Entries.Count; i++)
        {
            m_internalHighscore.Add(Entries[i].GetData());
        }

        FillEntries();
    }

    public void CheckNewEntry(HighscoreData data)
    {
        // Only a time strictly below the last and slowest one gets in, and the list must hold at
        // least one score.
        if (data.Time < m_internalHighscore[m_internalHighscore.Count - 1].Time)
        {
            AddToList(data);
            FillEntries();
        }
    }

    private void AddToList(HighscoreData data)
    {
        for (int i = 0; i < m_internalHighscore.Count; i++)
        {
            // Inserts before the first time that is equal or slower, then drops the tail to keep
            // the length: with [10, 20, 30] and a new 15 the list becomes [10, 15, 20, 30] and
            // then [10, 15, 20].
            if (data.Time <= m_internalHighscore[i].Time)
            {
                m_internalHighscore.Insert(i, data);
                m_internalHighscore.RemoveAt(m_internalHighscore.Count - 1);
                return;
            }
        }
    }

    private void FillEntries()
    {
        for (int i = 0; i < Entries.Count; i++)
        {
            // Ranks shown are 1-based.
            Entries[i].FillWithData(i + 1, m_internalHighscore[i]);
        }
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
