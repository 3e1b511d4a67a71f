using UnityEngine;

/// <summary>
/// One Jump helix under HelixRot (prefabs HelixNormal and HelixJump, with or without "Reverse"). The ball
/// landing on it hides the first-play tip, starts the time score and puts the next helix above it; on a jump
/// helix the board launches the ball, scores, turns the level round, changes the colours and collapses the
/// helixes below, the chain stopping here.
/// </summary>
public class NORNEREN_HelixCreate : MonoBehaviour
{
    /// <summary>The helix carries a jump board (the HelixJump prefabs).</summary>
    public bool isJump;

    /// <summary>How far above this helix the next one goes.</summary>
    public float height = 4f;

    public Material[] helixMats;

    private bool landed;

    /// <summary>The collapse chain that this jump helix started stops here once.</summary>
    private bool stopCollapse;

    private void Start()
    {
        ChangeMaterial(NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.CurHelixMatIndex);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (landed || !collision.transform.CompareTag("Sphere"))
        {
            return;
        }
        landed = true;
        NORNEREN_JumpController controller = NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance;
        controller.HideTip();
        controller.StartScore();
        if (isJump)
        {
            controller.ballJump.JumpByJumpBord();
            controller.AddScoreByJumpBoard();
            controller.MapReverse();
            controller.ChangeBackgroundColor();
            stopCollapse = true;
            controller.StartCollapse();
        }
        else
        {
            controller.RestoreSpeed();
        }
        controller.CalculateHelixCount();
        GameObject next = Instantiate(Resources.Load<GameObject>(controller.GetPrefabName()), transform.parent);
        next.transform.position = transform.position + Vector3.up * height;
        controller.CheckHelixNum();
    }

    public void StartCollapse()
    {
        if (stopCollapse)
        {
            stopCollapse = false;
            return;
        }
        ContinueCollapse();
    }

    /// <summary>Records where it fell and leaves the chain, which goes on with the next helix.</summary>
    public void ContinueCollapse()
    {
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.SetCollapsePosY(transform.position.y);
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.EndCollapseOne();
    }

    public void ChangeMaterial(int index)
    {
        GetComponent<Renderer>().material = helixMats[index];
    }
}
