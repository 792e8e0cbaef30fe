using UnityEngine;

public class objectFalling1 : MonoBehaviour
{
    public GameManager1 gm;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Endless-scene version: a "Player" touching this ends the run through GameManager1.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gm.GameOver();
        }
    }
}
