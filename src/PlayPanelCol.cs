using UnityEngine;

public class PlayPanelCol : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector.
    /// </summary>
    public GameObject AllGuanPanel;



    // Use this for initialization
    void Start()
    {



    }
}
