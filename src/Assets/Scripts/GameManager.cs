using UnityEngine;

public class GameManager : MonoBehaviour
{

    public static GameManager instance = null;


    void Awake()
    {
        //Destory Doubled
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject.transform); //will not destoried
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // Runs for every instance, including a duplicate just marked for destruction, so DebugText
        // is kept across scene loads either way.
        DontDestroyOnLoad(GameObject.Find("DebugText"));
    }



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
