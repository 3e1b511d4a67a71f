/*
 * Loads the RushDataConfig asset from Resources in Awake and exposes it through a static instance,
 * so any reader must run after this Awake.
 */
using UnityEngine;

public class NORNEREN_RushDataControl : MonoBehaviour {

    RushDataConfig m_rushDataConfig;

    public string path = "NORNEREN/DataConfig/RushDataConfig";

    public RushDataConfig RushDataConfig
    {
        get
        {
            return m_rushDataConfig;
        }
    }

    private void Awake()
    {
        // This resets the inspector value, so this path is always used.
        path = "NORNEREN/DataConfig/RushDataConfig";
        m_rushDataConfig = Resources.Load(path) as RushDataConfig;

        instance = this;
    }

    public static NORNEREN_RushDataControl instance = null;
}
