/*
 * One score board row: SetColorAndText writes the row's label text and tints its image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.gui.oneMethod.snakeIO
{
    public class SnakeIO_InGameScoreBoardModule : MonoBehaviour
    {
        public Text label;
        public Image image;
        public void SetColorAndText(string text, Color color)
        {
            label.text = text;
            image.color = color;
        }
    }
}
