/*
 * Shows GameData's enemy level text and, on each slider change, writes the slider value cut to an
 * int into GameData, then refreshes the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyLevelChange : MonoBehaviour
{
    public Text levelTxt;
    public Slider enemyLevelSlider;
    private void Awake()
    {
        levelTxt.text = GameData.Instance.GetEnemyLevelText();
        enemyLevelSlider.onValueChanged.AddListener((value) =>
        {
            GameData.Instance.enemyLevel = (int)enemyLevelSlider.value;
            levelTxt.text = GameData.Instance.GetEnemyLevelText();
        });
    }

  
}
