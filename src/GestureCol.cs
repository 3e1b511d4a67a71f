/*
 * Keeps a static isDrag flag that OnPonchAction clears, also moving pos under grids, and that
 * Update sets again on each frame where EasyTouch reports no gesture or one other than a
 * two-finger touch down.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;

public class GestureCol : MonoBehaviour
{
    public static bool isDrag=true;
   
    private Transform grids;
    private Transform pos;


     

    void Start()
    {
        grids = GameObject.Find("grids").transform;
        pos = GameObject.Find("pos").transform;
    }


    public void OnPonchAction()
    {               
        isDrag = false;
        pos.SetParent(grids);
    }
    void Update()
    {                
        Gesture gesture = EasyTouch.current;
        if (gesture == null || (gesture.type != EasyTouch.EvtType.On_TouchDown2Fingers))
        {
            isDrag = true;           
        }
    }
}
