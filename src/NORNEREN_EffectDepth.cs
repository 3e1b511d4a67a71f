/*
 * Keeps the renderers below this object drawn just after an NGUI widget. Each Update reads the
 * render queue of the target's draw call. When it differs from the last value applied, every child
 * renderer's material queue is set to that value plus one; a draw call queue of 3000 gives 3001.
 */
using System;
using UnityEngine;


public class NORNEREN_EffectDepth : MonoBehaviour
{
    public UIWidget target;

    int oldRQ;

    void Update()
    {
        AdjustRQ();
    }

    public void AdjustRQ()
    {
        try
        {
            if (target == null || target.drawCall == null)
            {
                return;
            }
            if (target.drawCall.renderQueue == oldRQ)
            {
                return;
            }
            // Passing true also includes inactive children.
            Renderer[] rds = transform.GetComponentsInChildren<Renderer>(true);
            if (rds == null)
            {
                return;
            }
            for (int i = 0; i < rds.Length; i++)
            {
                if (rds[i].material != null)
                {
                    rds[i].material.renderQueue = target.drawCall.renderQueue + 1;
                }
            }
            // The queue is stored only after it is applied, so frames with an unchanged queue skip
            // the renderer search.
            oldRQ = target.drawCall.renderQueue;
        }
        catch (Exception)
        {
            throw;
        }
    }
}
