/*
 * Holds one shared static integer, GunForForce, fixed at 500.
 */
using UnityEngine;

public class KSPS_Const 
{
    public static int GunForForce = 500;
}
