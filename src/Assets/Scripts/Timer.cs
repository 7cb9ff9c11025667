using UnityEngine;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    public float timer;
    [SerializeField] private float end_timer;

    private Settings_Menu sm;

    // Start is called before the first frame update
    void Start()
    {
        sm = FindObjectOfType<Settings_Menu>();
        end_timer = sm.Timed_end;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        // Reads the setting every frame rather than the copy in end_timer. Example: 60 ends the
        // round after one minute.
        if (timer >= sm.Timed_end)
        {
            SceneManager.LoadScene("Final_Scene");
        }
    }
}
