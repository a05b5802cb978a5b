/*
 * Ends the run when the attached body hits an object named Ground or Obstacle1. It sets the shared
 * static RunGameManager.mode to GameOver and calls the Charactor's GameOver.
 */
using UnityEngine;

public class GameOverColider : MonoBehaviour
{

    public Rigidbody charactor;
   
    public Charactor charactorManager;

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Ground" || collision.gameObject.name == "Obstacle1")
        {
            RunGameManager.mode = RunGameManager.Mode.GameOver;
            charactorManager.GameOver();
            Debug.Log("GameOver");
        }
    }
}
