using UnityEngine;

public class AllObjPosition : MonoBehaviour
{
    public GameObject obj;
    // Start is called before the first frame update
    void Start()
    {
        Vector2 tamanho = obj.GetComponent<Collider2D>().bounds.size;
        Vector3 minhaPosicaoMudada = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0,0));
        // Shifts left by half the collider width so the object's right edge sits on the screen's
        // right edge.
        obj.transform.position = new Vector3(minhaPosicaoMudada.x - tamanho.x / 2, obj.transform.position.y, obj.transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {

        
    }
}
