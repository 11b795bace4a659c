/*
 * Keeps the current run's score, which Point adds to, and shows it next to the best score saved
 * under the PlayerPrefs key "Score". Once the score passes the record, Update saves it each frame
 * it grows, turns the record title into a yellow new-record label and hides the old record value.
 */
using UnityEngine;
using TMPro;

public class Score : MonoBehaviour
{   
    public int scoreTotal;
    private int scoreRecord;
    
    public TMP_Text textTotal;
    public TMP_Text textPontos;
    public TMP_Text textRecordTitle;
    public TMP_Text textRecord;

    void Start()
    {
        scoreTotal = 0;
        // GetInt returns 0 when nothing is saved, so any positive score becomes a new record.
        scoreRecord = PlayerPrefs.GetInt("Score");
    }

    void Update()
    {
        textTotal.text = "Pontos: " + scoreTotal.ToString();
        textPontos.text = scoreTotal.ToString();
        textRecord.text = scoreRecord.ToString();

        if (scoreTotal > scoreRecord) {
            scoreRecord = scoreTotal;
            PlayerPrefs.SetInt("Score", scoreTotal);
            textRecordTitle.text = "Novo Recorde!";
            textRecordTitle.color = Color.yellow;
            textRecord.gameObject.SetActive(false);
        }
    }

    public void Point(int points)
    {
        scoreTotal += points;
    }
}
