using System.Collections;
using UnityEngine;

namespace StackingUp.Modules
{
    /// <summary>
    /// One block of the tower: its size, colour and texture rect; it moves and resizes in place, and falls or is blown
    /// away through its rigidbody. Whatever falls reaches the recycling trigger below the tower.
    /// </summary>
    public class StackController : MonoBehaviour
    {
        public float moveTime = 0.5f;
        private Rect uvRect;

        private Rigidbody Body
        {
            get { return GetComponent<Rigidbody>() ?? gameObject.AddComponent<Rigidbody>(); }
        }

        private void OnSpawned()
        {
            Body.isKinematic = true;
            Body.velocity = Vector3.zero;
        }

        public void SetMatColor(Color color)
        {
            GetComponent<Renderer>().material.color = color;
        }

        public void SetStackScale(Vector3 scale)
        {
            transform.localScale = scale;
        }

        public Vector3 GetStackScale()
        {
            return transform.localScale;
        }

        /// <summary>The part of the skin's texture that this block shows.</summary>
        public void SetUV(Rect rect)
        {
            uvRect = rect;
        }

        public void Move(Vector3 target)
        {
            StartCoroutine(MoveTo(target));
        }

        public void Resize(Vector3 position, Vector3 scale)
        {
            transform.position = position;
            transform.localScale = scale;
        }

        /// <summary>The missed block falls.</summary>
        public void Drop()
        {
            Body.isKinematic = false;
            Body.useGravity = true;
        }

        /// <summary>A cut-off piece falls, pushed away from the tower.</summary>
        public void Drop(Vector3 direction)
        {
            Drop();
            Body.AddForce(direction, ForceMode.VelocityChange);
        }

        /// <summary>The base sinks by distance.</summary>
        public void Drop(float distance)
        {
            Move(transform.position + Vector3.up * distance);
        }

        public void BlastAway(float force, Vector3 direction)
        {
            Drop();
            Body.AddForce(direction.normalized * force);
        }

        private IEnumerator MoveTo(Vector3 target)
        {
            Vector3 from = transform.position;
            for (float t = 0f; t < moveTime; t += Time.deltaTime)
            {
                transform.position = Vector3.Lerp(from, target, t / moveTime);
                yield return null;
            }
            transform.position = target;
        }
    }
}
