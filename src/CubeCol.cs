using UnityEngine;

/// <summary>The falling cube of the block game: it falls at speed (a tap raises it) until it lands.</summary>
public class CubeCol : MonoBehaviour
{
    public static float speed;
    private bool landed;

    private void Update()
    {
        if (!landed)
        {
            transform.position += Vector3.down * speed * Time.deltaTime;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (landed)
        {
            return;
        }
        landed = true;
        FindObjectOfType<BuildingBlockGameCol>().Landed(this);
    }
}
