/*
 * Leaderboard row whose write-only properties copy rank, name and score into Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendElement : MonoBehaviour
{
    public Text number;
    public Text friendName;
    public Text score;
    public Image image;

    /// <summary>
    /// Converts the rank to text.
    /// </summary>
    public int Number
    {
        set
        {
            number.text = value.ToString();
        }
    }

    public string FriendName
    {
        set
        {
            friendName.text = value;
        }
    }

    public string Score
    {
        set
        {
            score.text = value;
        }
    }
}
