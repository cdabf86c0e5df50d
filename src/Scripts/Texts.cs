using UnityEngine;
using TMPro;

/// <summary>
/// Needs a PlayerController in the scene; the labels refresh every frame.
/// </summary>
public class Texts : MonoBehaviour
{
    private PlayerController playerScript;
    
    public TMP_Text Health;
    public TMP_Text Gold;
    // Start is called before the first frame update
    void Start()
    {
        playerScript = Object.FindObjectOfType<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {
        Health.text = "" + playerScript.health;
        Gold.text = "" + playerScript.gold;
    }
}
