/*
 * Holds the round length and spawn interval and survives scene loads. Start resets them to 60 and
 * 4, overriding inspector values, and menu hooks then change them.
 */
using UnityEngine;

public class Settings_Menu : MonoBehaviour
{
    [SerializeField] private float enemie_spawn;
    [SerializeField] private float end_timer;
    [SerializeField] private int end_score;

    private Game_Manager gm;

    public float Timed_end
    {
        get { return end_timer; }
    }

    public float Spawn_Time
    {
        get { return enemie_spawn; }
    }

    public int Final_Score
    {
        get { return end_score; }
    }

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        gm = FindObjectOfType<Game_Manager>();

        end_timer = 60;
        enemie_spawn = 4;
    }

    /// <summary>
    /// Round length in seconds is read by the timer; 180 here, 60 in Set_one.
    /// </summary>
    public void Set_three()
    {
        end_timer = 180;
    }

    public void Set_one()
    {
        end_timer = 60;
    }

    public void Spawn_Rate(float value)
    {
        enemie_spawn = value;
    }
}
