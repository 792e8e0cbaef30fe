using UnityEngine;

public class objectFalling : MonoBehaviour
{
    public GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Any object tagged "Player" touching this ends the run; GameManager's guard keeps repeat hits
    /// from showing another interstitial.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gm.GameOver();
        }
    }
}
