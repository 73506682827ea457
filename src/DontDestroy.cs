using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
       
            // Survives scene loads. If its scene is loaded again, a second copy appears.
            DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
