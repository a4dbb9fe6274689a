using UnityEngine;
using UnityTemplateProjects;

public class PlayerMoveForword : MonoBehaviour {

    public GameManagerBuildBox GameManager;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (this.GameManager.gameState != GameManagerBuildBox.GameState.GAME_OVER)
        {
            // playerSpeed is added each frame without Time.deltaTime, so distance per second
            // depends on frame rate.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + this.GameManager.playerSpeed);
        }

    }
}
