using UnityEngine;

public class levelcollider : MonoBehaviour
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
    /// Goal trigger for a level: any object tagged "Player" entering it wins the level.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gm.GameWin();
        }
    }
}
