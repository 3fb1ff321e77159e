// EduUtils.Interface: the base of every game script, the ways a game ends, and the difficulty
// the start picks.
using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// Base of a game. die ends the game; the end reaches the start through GameEnded.
    /// </summary>
    public class MainGameScript : MonoBehaviour
    {
        public enum EndMode
        {
            BAD,
            GOOD
        }

        /// <summary>Raised on every die call; the start stops at the first.</summary>
        public static event System.Action<EndMode> GameEnded;

        /// <summary>Ends the game: 0 lost, 1 (or more) won.</summary>
        public void die(int result)
        {
            GameEnded?.Invoke(result > 0 ? EndMode.GOOD : EndMode.BAD);
        }

        public void die(EndMode mode)
        {
            die(mode == EndMode.GOOD ? 1 : 0);
        }

        public void die(classes.Score_Type score)
        {
            die(score == classes.Score_Type.GOOD ? 1 : 0);
        }
    }

#pragma warning disable CS8981 // the scripts spell it in lower case
    public static class classes
    {
        public enum Score_Type
        {
            BAD,
            GOOD
        }
    }
#pragma warning restore CS8981

    public static class DificultyLevel
    {
        /// <summary>0 is easy; set by the start before the scene runs.</summary>
        public static int SelectedDifficulty;
    }
}
