/*
 * Spins this object about its Z axis each frame, in a direction chosen by the selected input mode.
 * Start reads the rotation speed from the game manager and the Player's AnimationScript, and
 * resets direction to 0 so nothing turns until input arrives. Each Update first lets
 * changeDirection set direction from mouse or keyboard input according to gameType, then rotates
 * by direction * speed * Time.deltaTime degrees.
 */
using UnityEngine;
using UnityTemplateProjects;


public class RotateDirectionChangeOnHold : MonoBehaviour 
{

   



    public enum GamePlayType
    {
        
        ROTATE_CHAGE_ON_HOLD,
        ROTATE_CHAGE_ON_TAP,
        ROTATE_ONCE_ON_TAP,
        ROTATE_LEFT_RIGHT_ON_HOLD,
        JUMP_ON_TAP,
        ROTATE_ON_SLIDE,


    }


    	void Start () 
    {
		// Overrides the field default of 1, so the object starts still.
		direction = 0;
        GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
        gameManagerScript = gameManager.GetComponent(typeof(GameManagerBuildBox)) as GameManagerBuildBox;

        

        speed = gameManagerScript.Player_Rotation_Speed;

        // Player must carry an AnimationScript; otherwise this is null, and the modes that flip
        // rotationAngle fail on the first direction change.
        PlayerRotateAnimation = Player.GetComponent("AnimationScript") as AnimationScript;

    }
	

    // ================= Parameters =================
    private float speed = 40.0f;
	private int direction = 1;
    public GamePlayType gameType ;
    private bool isRightKeyUp = true;
    private bool isLeftKeyUp = true;

    private bool isHold = false;
    private GameManagerBuildBox gameManagerScript;


    public int SoundStep = 15 ;

    public GameObject Player;

    private AnimationScript PlayerRotateAnimation;

    public float rotateAngelForOneTime = 45;

    float speed_ROTATE_LEFT_RIGHT_ON_HOLD = 100;

    private int soundStep;

    private float currentAngel;

    private bool isJumping;


    void Update () {

        changeDirection();
        // The rotation is frame-rate independent: with speed 40 and direction -1, a 0.02 second
        // frame turns -0.8 degrees.
        transform.Rotate(0, 0, direction * speed * Time.deltaTime);

    }

    public void startRotation()
    {



    }


    void changeDirection()
    {

        switch (gameType)
        {
            case GamePlayType.ROTATE_CHAGE_ON_HOLD:

                // In hold mode, pressing sets direction to -1 and releasing sets it to 1, so after
                // the first input the object keeps turning one way or the other.
                if (Input.GetMouseButtonDown(0))
                {
                    direction = -1;


                }

                if (Input.GetMouseButtonUp(0))
                {
                    direction = 1;
                }
                break;

            case GamePlayType.ROTATE_CHAGE_ON_TAP:
                if (Input.GetMouseButtonDown(0))
                {
                    // Tap mode flips between 1 and -1 (the first tap from rest gives -1); the
                    // animation angle flips too, so the visual spin matches.
                    direction = direction < 0 ? 1 : -1;
                    soundStep = 1;
                    //on Tap Change Direction
                    SoundManager.Instance.PlaySound(SoundManager.Instance.soundPlayerOnDirectionChange, true, 1.0f);
                    PlayerRotateAnimation.rotationAngle = PlayerRotateAnimation.rotationAngle * -1;

                }


                break;

            case GamePlayType.ROTATE_ONCE_ON_TAP:

                // Left is checked first, so pressing both arrows in one frame counts as left. Each
                // press also shifts currentAngel by rotateAngelForOneTime, 45 by default.
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                  
                    leftDirection();

                }
                else if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    rightDirection();
                   


                }
                break;
                // ======================== ROTATE_LEFT_RIGHT_ON_HOLD ==========================
            case GamePlayType.ROTATE_LEFT_RIGHT_ON_HOLD:


                // lastDirection lets the code below react only on the frame the direction actually
                // changes.
                int lastDirection = direction;


                if (Input.GetMouseButton(0))
                {
                    
                    // Screen.width/2 is integer division: on a screen 1080 wide the split is 540,
                    // and x = 540 counts as the left half.
                    if(Input.mousePosition.x > Screen.width/2)
                    {
                        direction = 1;
                    }
                    else
                    {
                        direction = -1;
                    }
                }
                else
                if (Input.GetMouseButtonUp(0))
                {
                    // GetMouseButton is false on the release frame, so this else branch sees the
                    // release and stops the rotation.
                    direction = 0;
                }
                if(lastDirection!= direction)
                {
                    soundStep = 0;
                    // The sound and the animation flip happen only when switching to a side, not
                    // when stopping.
                    if(direction != 0)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.Instance.soundPlayerOnDirectionChange, true, 1.0f);
                        PlayerRotateAnimation.rotationAngle = PlayerRotateAnimation.rotationAngle * -1;
                    }

                }

                if(direction== 0)
                {
                    soundStep = 1;
                }


                break;

            // =================== Jump On Tap ==============
            case GamePlayType.JUMP_ON_TAP:

                if (Input.GetMouseButtonDown(0))
                {
                    isJumping = true;

                    // Flips direction as tap mode does. PlayerOnWall clears isJumping 0.5 seconds
                    // later; Invoke calls it by name, so renaming it drops the call.
                    direction = direction < 0 ? 1 : -1;
                    soundStep = 1;
                    Invoke("PlayerOnWall", 0.5f);
                }


                break;

            case GamePlayType.ROTATE_ON_SLIDE:

                break;
        }

    }

    void PlayerOnWall()
    {
        isJumping = false;
    }

    public void rightDirection()
    {

        direction = 1;
        soundStep = 1;
        currentAngel += rotateAngelForOneTime;
    }

    public void leftDirection()
    {


        direction = -1;
        soundStep = 1;
        currentAngel -= rotateAngelForOneTime;
    }





}
