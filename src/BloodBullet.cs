using UnityEngine;

public class BloodBullet : MonoBehaviour
{
    public GameObject blood;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Only objects tagged "Humano" bleed; blood spawns at their position with z forced to 0.
        if (col.transform.tag == "Humano")
        {
            Instantiate(blood, new Vector3(col.transform.position.x, col.transform.position.y, 0), Quaternion.identity);
        }
    }
}
