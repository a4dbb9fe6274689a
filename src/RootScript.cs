using UnityEngine;

public class RootScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Start runs once, so the hand-off happens only on first load.
        ScenePlayer.sceneBasicGame();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
