/*
 * Shows the game manager's score on start, and offers hooks that zero the score or destroy the
 * persistent game manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Final_Score : MonoBehaviour
{
    private Game_Manager gm;
    [SerializeField] private Text score_text;

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<Game_Manager>();
        
        score_text.text = gm.Score.ToString();
    }

    public void Reset_Points()
    {
        gm.Score = 0;
    }

    public void Reset_Settings()
    {
        Destroy(gm.gameObject);
    }
}
