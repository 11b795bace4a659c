/*
 * On wake, shows the saved Score record in the text field, or 0 when none is saved.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class SetScore : MonoBehaviour
{
    public TMP_Text textScore;
    int scoreRecord;

    private void Awake()
    {
        scoreRecord = PlayerPrefs.GetInt("Score");

        textScore.text =  scoreRecord.ToString();
    }
}
