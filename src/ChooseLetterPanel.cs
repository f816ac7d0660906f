/*
 * Builds letter buttons each time the panel opens, using the alphabet of the list's current
 * language. It destroys them on close, so the next opening matches a language switched in between.
 */
using UnityEngine;

public class ChooseLetterPanel : MonoBehaviour {

    public GameObject ChooseLetterButton;

    void OnEnable()
    {
        if (AddWordsWordList.AddWordsWordListVars.EnglishToGreek)
        {
            // 26 buttons captioned like "Aa", each named by its upper-case letter, which
            // ChooseLetterButton passes on.
            for (char letter = 'A'; letter <= 'Z'; letter++)
            {
                GameObject buttonClone = Instantiate(ChooseLetterButton, transform);
                buttonClone.GetComponentInChildren<UnityEngine.UI.Text>().text = System.Convert.ToString(letter) + System.Convert.ToString(char.ToLower(letter));
                buttonClone.name = System.Convert.ToString(letter);
            }
        }
        else
        {
            // The range α to ω covers 25 characters and includes final sigma ς, which is skipped,
            // so 24 buttons result.
            for (char letter = 'α'; letter <= 'ω'; letter++)
            {
                if(letter != 'ς')
                {
                    GameObject buttonClone = Instantiate(ChooseLetterButton, transform);
                    buttonClone.GetComponentInChildren<UnityEngine.UI.Text>().text = System.Convert.ToString(char.ToUpper(letter)) + System.Convert.ToString(letter);
                    buttonClone.name = System.Convert.ToString(letter).ToUpper();
                }
            }
        }
    }

    /// <summary>
    /// Only letter buttons are destroyed, and Destroy takes effect at the end of the frame.
    /// </summary>
    void OnDisable()
    {
        foreach (Transform child in transform)
        {
            if(child.GetComponent<ChooseLetterButton>())
            {
                Destroy(child.gameObject);
            }
        }
    }
}
