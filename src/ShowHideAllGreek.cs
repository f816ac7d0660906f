/*
 * Toggles the Greek text of every word row in AddWords' current list. If any row's Greek text is
 * visible, all of them are hidden; otherwise all of them are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHideAllGreek : MonoBehaviour
{
    private float alpha = 255;
    
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ShowHideAllGreekClick);
    }

    private void ShowHideAllGreekClick()
    {
        // Showing is the default. The first loop switches to hiding at the first row whose Greek
        // alpha is above zero.
        alpha = 255;
        
        foreach (GameObject wordContainer in AddWords.AddWordsVars.CurrentActiveList)
        {
            // Entries without a WordContainer are skipped in both passes.
            if (wordContainer.GetComponent<WordContainer>() != null)
            {
                if (wordContainer.GetComponent<WordContainer>().wordGreek.GetComponent<Text>().color.a > 0.0f)
                {
                    alpha = 0.0f;
                    
                    break;
                }
            }
        }
        
        // One shared alpha is written to every row, so rows that started in mixed states end up in
        // the same state.
        foreach (GameObject wordContainer in AddWords.AddWordsVars.CurrentActiveList)
        {
            if (wordContainer.GetComponent<WordContainer>() != null)
            {
                Color color = wordContainer.GetComponent<WordContainer>().wordGreek.GetComponent<Text>().color;
                color.a = alpha;
                wordContainer.GetComponent<WordContainer>().wordGreek.GetComponent<Text>().color = color;
            }
        }
    }
}
