/*
 * Fills one leaderboard row's widgets, each linked in the Inspector: every setter writes one Image
 * sprite or Text, and the two Enable methods switch the number rank and crown rank on or off
 * separately, so the caller picks which shows. DisableAllInfo blanks the row but leaves its box
 * image as it is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WFramework.Modules
{
    /// <summary>One row of a leaderboard: rank (number or crown), avatar, name and score on a box.</summary>
    public class RankListItem : MonoBehaviour
    {
        public Image boxImage;
        public Text numRank;
        public Image crownRank;
        public Image userAvatar;
        public Text userName;
        public Text score;

        public void SetBoxImage(Sprite sprite) { boxImage.sprite = sprite; }
        public void SetNumRank(string rank) { numRank.text = rank; }
        public void EnableNumRank(bool enable) { numRank.gameObject.SetActive(enable); }
        public void SetCrownRank(Sprite sprite) { crownRank.sprite = sprite; }
        public void EnableCrownRank(bool enable) { crownRank.gameObject.SetActive(enable); }
        public void SetUserAvatar(Sprite sprite) { userAvatar.sprite = sprite; }
        public void SetUserName(string name) { userName.text = name; }
        public void SetScore(string value) { score.text = value; }

        /// <summary>A blank row: no rank, avatar, name or score.</summary>
        public void DisableAllInfo()
        {
            // Both rank displays are hidden, not emptied, so a later EnableNumRank or
            // EnableCrownRank call is needed to show a rank again.
            numRank.gameObject.SetActive(false);
            crownRank.gameObject.SetActive(false);
            userAvatar.sprite = null;
            userName.text = string.Empty;
            score.text = string.Empty;
        }
    }
}
