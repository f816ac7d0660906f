/*
 * Switches one assigned Text between invisible and visible by flipping its colour alpha on each
 * button click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHideText : MonoBehaviour
{
    public Text TextToShowHide;
    
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(ShowHideTextClick);
    }

    private void ShowHideTextClick()
    {
        Color color = TextToShowHide.GetComponent<Text>().color;
        color.a = color.a == 0 ? 255 : 0;
        TextToShowHide.GetComponent<Text>().color = color;
    }
}
