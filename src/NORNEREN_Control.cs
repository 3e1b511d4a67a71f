/*
 * MoveSpot and MoveStart pause and resume play by toggling five components held by the controller;
 * each then clears its own controller flag, controlIsSpot or controlIsStart.
 */
using UnityEngine;

public class NORNEREN_Control : MonoBehaviour
{

    private void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void MoveSpot()
    {
        SomeScriptSetEnable(false);
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.controlIsSpot = false;
    }

    public void MoveStart()
    {
        SomeScriptSetEnable(true);
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.controlIsStart = false;
    }

    /// <summary>
    /// Disabling a MonoBehaviour stops its Update, LateUpdate and FixedUpdate, but coroutines
    /// already running keep going.
    /// </summary>
    private void SomeScriptSetEnable(bool _active)
    {
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ball.enabled = _active;
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.cameraMove.enabled = _active;
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ballJump.enabled = _active;
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.helixRot.enabled = _active;
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.myCameraMove.enabled = _active;
    }
}
