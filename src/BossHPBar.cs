using UnityEngine;
using UnityEngine.UI;

public class BossHPBar : MonoBehaviour
{
    [SerializeField]
    private EnemyHPSO BossHP;

    [SerializeField]
    private Image HPBar;

    [SerializeField]
    private GameObject Root;

    private void Update()
    {
        // The float cast keeps the fill fractional, e.g. 30 of 120 HP gives 0.25.
        HPBar.fillAmount = (float) BossHP.HP / BossHP.MaxHP;

        // This is checked every frame while the bar is active.
        if (BossHP.HP <= 0)
        {
            Root.SetActive(false);
            GameManager.Instance.FinishedWave();
        }
    }
}
