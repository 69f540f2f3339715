using UnityEngine;
using UnityEngine.SceneManagement;

public class BasicCodes : MonoBehaviour
{

    /// <summary>
    /// This gravity applies to all of Physics2D from Start on, and only vertically; negative values
    /// pull down.
    /// </summary>
    public float gravity;
    // Start is called before the first frame update
    void Start()
    {
        //gravidade
        Physics2D.gravity = new Vector3(0, gravity);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

   

    //REINICIAR A FASE ATUAL
    public void LoadThisLevel()
    {
        // Reloading by build index needs the active scene in the build settings.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        
    }

    //FUNÇÃO PARA MUDAR A CENA
    public void LoadThatLevel(int numberscene)
    {
        // The target scene index goes through PlayerPrefs under "loading" because build index 1 is
        // the loading scene.
        PlayerPrefs.SetInt("loading", numberscene);
       
        SceneManager.LoadSceneAsync(1);
       

    }

    //FUNÇÃO PARA ABRIR O LINK DO FACEBOOK
    public void FacebookLink()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudio/");
    }

    //FUNÇÃO PARA ABRIR O LINK DO INSTAGRAM
    public void InstagramLink()
    {
        Application.OpenURL("https://www.instagram.com/examplegame/");
    }

    //FUNÇÃO PARA ABRIR O LINK DO GOOGLE PLAY
    public void RateUsLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }
}
