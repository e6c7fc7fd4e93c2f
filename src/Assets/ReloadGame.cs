using UnityEngine;
using UnityEngine.SceneManagement;

public class ReloadGame : MonoBehaviour
{
    bool HasRestarted;

    /// <summary>
    /// Kept across scene loads, so HasRestarted stays with this one object.
    /// </summary>
    void Awake(){
        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        if(HasRestarted == false){
            HasRestarted = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
