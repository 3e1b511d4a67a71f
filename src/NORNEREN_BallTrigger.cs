/*
 * Watches for the ball's end conditions and pickups. Every fifth frame it ends the game if the
 * ball is below the bottom of the main camera's view. Triggers tagged triangle1 or triangle2 add
 * score and extend NORNEREN_BallJump's hit streak. A diamond adds one to the count, spawns a short
 * effect and is destroyed. Solid contact with Triangle or Cube ends the game.
 */
using UnityEngine;
public class NORNEREN_BallTrigger : MonoBehaviour
{
    private GameObject Control;
    private Camera myCamera;
    private Vector3 diamondPos;
    private GameObject diamondPoint;
    private GameObject effect;

    private bool isActive = true;

    private void Start()
    {
        Control = GameObject.Find("Control");
        myCamera = Camera.main;
        diamondPoint = GameObject.Find("DiamondPoint");
        effect = Resources.Load("NORNEREN/Prefabs/Road/eatEffect") as GameObject;//吸收
    }

    private void Update()
    {

        //碰撞到底下
        if (Time.frameCount % 5 == 0 && myCamera != null)
        {
            // A screen y below 0 means the ball is under the bottom edge; the IsDie check keeps
            // GameEnd from firing again.
            if (myCamera.WorldToScreenPoint(transform.position).y < 0
                && !NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.IsDie)
            {
                NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.GameEnd();
            }
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.transform.CompareTag("triangle1"))
        {
            NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.AddScore();
            var ballJump = transform.GetComponent<NORNEREN_BallJump>();
            if (ballJump != null)
            {
                ballJump.AddScoreNum();
            }
        }
        else if (collider.transform.CompareTag("triangle2"))
        {
            NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.AddScore();
            var ballJump = transform.GetComponent<NORNEREN_BallJump>();
            if (ballJump != null)
            {
                ballJump.AddScoreNum();
            }
        }
        else if (collider.transform.CompareTag("diamond"))
        {
            NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.AddDiamond(1);
            Transform trans = collider.transform;
            // Destroy takes effect at the end of the frame, so the diamond's collider is disabled
            // first to stop it triggering again in the meantime.
            trans.GetComponent<Collider>().enabled = false;
            trans.SetParent(null);

            //创建特效
            var newEffect = Instantiate(effect);
            newEffect.transform.position = collider.transform.position;
            // The effect starts at the diamond's position and is removed after half a second.
            Destroy(newEffect, 0.5f);

            Destroy(collider.gameObject);

        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("Triangle") || collision.transform.CompareTag("Cube"))
        {
            NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.GameEnd();
        }
    }

    private void OnBecameInvisible()
    {

    }
}
