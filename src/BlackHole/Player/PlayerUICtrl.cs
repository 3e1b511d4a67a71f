/*
 * Shows a hole's name on a child Text named Name, found on first use and cached, so SetHoleName
 * also works before InitComponent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BlackHole.Player
{
    /// <summary>The name label over a hole.</summary>
    public class PlayerUICtrl : MonoBehaviour
    {
        private Text m_NameText;

        private Text NameText
        {
            get { return m_NameText != null ? m_NameText : (m_NameText = transform.Find("Name").GetComponent<Text>()); }
        }

        public void InitComponent(object owner)
        {
            NameText.text = ((BlackHoleCtrl)owner).HoleData.PlayerName;
        }

        public void SetHoleName(string holeName)
        {
            NameText.text = holeName;
        }
    }
}
