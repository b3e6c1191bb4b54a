/*
 * Holds the record for one highscore row and draws it: rank, time, name and one image per augment,
 * each tinted by tier. FillWithData stores the record first, because the time, name and augment
 * setters all read the stored Data rather than a parameter. GetData returns the stored record,
 * which starts as whatever was set in the inspector.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct HighscoreData
{
    public float Time;
    public string Name;
    public List<AugmentSO> Augments;

    public HighscoreData(float time, string name, List<AugmentSO> augments)
    {
        Time = time;
        Name = name;
        Augments = augments;
    }
}

[System.Serializable]
public struct TierColor
{
    public Color Tier1;
    public Color Tier2;
    public Color Tier3;

    /// <summary>
    /// Default maps to white, and any tier value not listed falls through to black.
    /// </summary>
    public Color GetColor(AugmentTier tier)
    {
        switch(tier)
        {
            case AugmentTier.Default:
                return Color.white;
            case AugmentTier.Tier1:
                return Tier1;
            case AugmentTier.Tier2:
                return Tier2;
            case AugmentTier.Tier3:
                return Tier3;
        }
        return Color.black;
    }
}

public class HighscoreEntry : MonoBehaviour
{
    [SerializeField]
    protected Image[] UsedAugmentImages;

    [SerializeField]
    private TextMeshProUGUI RankText;

    [SerializeField]
    private TextMeshProUGUI TimeText;

    [SerializeField]
    private TextMeshProUGUI NameText;

    [SerializeField]
    private HighscoreData Data;

    [SerializeField]
    private TierColor Colors;

    public void FillWithData(int rank, HighscoreData data)
    {
        SetRank(rank);
        Data = data;
        SetTime();
        SetName();
        SetAugments();
    }

    protected void FillAugmentImages(AugmentData augments)
    {
        // Walks the augment list, so the image array needs at least as many slots as there are
        // augments.
        for (int i = 0; i < augments.Augments.Count; i++)
        {
            UsedAugmentImages[i].sprite = augments.Augments[i].Representation;
            UsedAugmentImages[i].transform.GetComponentInChildren<Image>().color = Colors.GetColor(augments.Augments[i].Tier);
        }
    }

    private void SetRank(int rank)
    {
        RankText.text = rank.ToString();
    }

    private void SetTime()
    {
        // "#.00" keeps two decimals and drops a leading zero, so 83.456 shows as 83.46 and 0.5
        // shows as .50.
        TimeText.text = Data.Time.ToString("#.00");
    }

    private void SetName()
    {
        NameText.text = Data.Name;
    }

    private void SetAugments()
    {
        // Walks the image array, so the stored record needs at least one augment for each image
        // slot.
        for (int i = 0; i < UsedAugmentImages.Length; i++)
        {
            UsedAugmentImages[i].sprite = Data.Augments[i].Representation;
            UsedAugmentImages[i].transform.GetComponentInChildren<Image>().color = Colors.GetColor(Data.Augments[i].Tier);
        }
    }

    public HighscoreData GetData()
    {
        return Data;
    }
}
