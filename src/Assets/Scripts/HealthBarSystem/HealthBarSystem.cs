/*
 * Scales a minion's health bar to HealthValue divided by maxHealthPoints and keeps the bar turned
 * toward the main camera. Updates start only after the OnJoinedRoom message sets MinionActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarSystem : MonoBehaviour {

    public GameObject HealthBar;
    RectTransform HealthTransform;



    [Header("Life")]
    public float maxHealthPoints = 100.0f;
    public float HealthValue = 100.0f;

    bool MinionActive;
    Text infoBox;
    void Awake()
    {
        HealthBar = transform.GetChild(0).gameObject;
        // Child 1 of child 0 is the bar whose width Update sets.
        HealthTransform = transform.GetChild(0).GetChild(1).GetComponent<RectTransform>();

        infoBox = GameObject.Find("InfoBox").GetComponent<Text>();
    }

    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {

        if (MinionActive)
        {
            HealthBar.transform.LookAt(Camera.main.transform);

            if (HealthValue >= 0.0f)
            {
                // 50 of 100 gives a width of 0.5. A negative value is reset to 0 instead, and the
                // next frame then sets width 0.
                float calc_Health = HealthValue / maxHealthPoints;
                HealthTransform.sizeDelta = new Vector2(calc_Health, HealthTransform.sizeDelta.y);
            }
            else HealthValue = 0.0f;
        }

    }

    void OnJoinedRoom()
    {
        infoBox.text +=  "Minion spawned.  \n";
        MinionActive = true;

    }

}
