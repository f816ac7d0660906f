/*
 * Holds inspector references to an example pop-up's texts, favourite and play images, and previous
 * and next buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class examplePopup : MonoBehaviour
{
    public Text number;
    public Text GreekText;
    public Text EnglishText;
    public Text exampleText;
    public Image favouriteBtn;
    public Image playBtn;
    public Button previousWord;
    public Button nextWord;
}
