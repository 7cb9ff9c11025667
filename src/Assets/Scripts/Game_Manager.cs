using UnityEngine;

public class Game_Manager : MonoBehaviour
{
    private int score;
    public int Score {
        get {
            return score;
        }
        set {
            score = value;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the score across scene loads, so Final_Scene can read it.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Add_Score()
    {
        score++;
        Debug.Log(score);
    }
}
