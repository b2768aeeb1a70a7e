/*
 * One bar of a score history view: shows a score, its date and a bar filled by rate, or a blank
 * slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticsScoreItem : MonoBehaviour
{
    public Text scoreText;
    public Text dateText;
    public Image barImage;

    public void Init(bool isEmpty, int score, int year, int month, int day, float rate)
    {
        if (isEmpty)
        {
            scoreText.text = string.Empty;
            dateText.text = string.Empty;
            barImage.fillAmount = 0;
            return;
        }
        scoreText.text = score.ToString();
        // Puts the year on the first line and month/day on the second.
        dateText.text = string.Format("{0}\n{1}/{2}", year, month, day);
        barImage.fillAmount = rate;
    }
}
