using System.Collections.Generic;
using UnityEngine;

public class Enemy_Spawner_Controller : MonoBehaviour
{
    [SerializeField] private List<Transform> Enemy_spawn_location = new List<Transform>();
    [SerializeField] private List<GameObject> Enemy_type = new List<GameObject>();

    private int random_spawner;
    private int random_type;

    private Settings_Menu sm;

    // Start is called before the first frame update
    void Start()
    {
        sm = FindObjectOfType<Settings_Menu>();

        // Spawns one enemy right away, then one every Spawn_Time seconds. The interval is read
        // once here, so later Spawn_Rate changes don't affect a running spawner, and a
        // Settings_Menu must exist in the scene.
        InvokeRepeating("Spawn_Enemy",0, sm.Spawn_Time);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void Spawn_Enemy()
    {
        // Integer Random.Range excludes its upper bound, so each index stays inside its list;
        // prefab and spawn point are chosen independently.
        random_spawner = Random.Range(0,Enemy_spawn_location.Count);
        random_type = Random.Range(0, Enemy_type.Count);

        Instantiate(Enemy_type[random_type],Enemy_spawn_location[random_spawner].position, Quaternion.identity);
    }
}
