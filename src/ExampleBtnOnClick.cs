/*
 * On a button click, asks the AddWords two levels up to show its pop-up for this button's parent
 * row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleBtnOnClick : MonoBehaviour
{
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnExampleClick);
    }

    private void OnExampleClick()
    {
        transform.parent.parent.GetComponent<AddWords>().ShowPopUp(transform.parent.gameObject);
    }
}
