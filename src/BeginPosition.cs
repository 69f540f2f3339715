using UnityEngine;

public class BeginPosition : MonoBehaviour
{
    public GameObject obj;
    public float x;
    // Start is called before the first frame update
    void Start()
    {
        Vector2 tamanho = obj.GetComponent<Collider2D>().bounds.size;
        // x divides the screen width, e.g. 4 puts the left edge a quarter across; zero gives
        // infinity.
        Vector3 firstpos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width /x, 0, 0));
        obj.transform.position = new Vector3(firstpos.x + tamanho.x /2, obj.transform.position.y, obj.transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {

      
    }
}
