/*
 * Plays a word row's clip when its button is clicked and highlights the row. After each clip's
 * length has passed, it chains the next sound or the next word. The playing row, the pending
 * coroutine and the coroutine's owner are static, so any instance can stop playback that another
 * instance started.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayOneWord : MonoBehaviour, IPointerClickHandler
{
    public static PlayOneWord PlayOneWordVars;
    
    private static GameObject currentPlayingWord;
    private static Coroutine coroutine;
    private static PlayOneWord coroutineOwner;

    private int currentPlayingSoundIndexing;
    
    void Awake()
    {
        PlayOneWordVars = this;
        gameObject.GetComponent<Button>().onClick.AddListener(PlayCurrentWord);
    }

    void PlayCurrentWord()
    {
        // Counts how many soundNamesToPlay entries have started; it is reset here so a replay
        // begins again from the first one.
        currentPlayingSoundIndexing = 0;
        
        ResetPreviousPlayingAudio();
      
        // play sound
        GetComponentInParent<AudioSource>().clip =
            FindAndPlayClip.FindAndPlayClipVars.PlayCurrentSound(transform.parent.name);
        GetComponentInParent<AudioSource>().Play();

        currentPlayingWord = transform.parent.gameObject;
        
        // move highlight image to current word
        currentPlayingWord.GetComponent<WordContainer>().highlight.transform.localPosition = new Vector3(currentPlayingWord.GetComponent<WordContainer>().wordEnglish.transform.localPosition.x - 5,0,0);
        
        currentPlayingWord.GetComponent<WordContainer>().highlight.gameObject.SetActive(true);
        
        // The highlight width covers both texts plus 35 units of padding, and its height is the
        // row's height plus 10. For example, texts 100 and 80 wide give a width of 215.
        currentPlayingWord.GetComponent<WordContainer>().highlight.rectTransform.sizeDelta = new Vector2(10+ currentPlayingWord.GetComponent<WordContainer>().wordEnglish.rectTransform.rect.width + currentPlayingWord.GetComponent<WordContainer>().wordGreek.rectTransform.rect.width + 25,
            currentPlayingWord.GetComponent<RectTransform>().rect.height + 10);

        // Kept, with the row that runs it, so a reset can stop the pending completion callback.
        coroutineOwner = this;
        coroutine = StartCoroutine(OnAudioComplete());
    }

    public void ResetPreviousPlayingAudio()
    {
        if (currentPlayingWord != null)
        {
            currentPlayingWord.GetComponent<WordContainer>().highlight.gameObject.SetActive(false);
            
            GetComponentInParent<AudioSource>().Stop();
            
            // A coroutine must be stopped on the MonoBehaviour that started it, which is why
            // coroutineOwner is used rather than this.
            coroutineOwner.StopCoroutine(coroutine);
        }
    }
    
    IEnumerator OnAudioComplete()
    {
        yield return new WaitForSeconds(GetComponentInParent<AudioSource>().clip.length);

        // The word finishes outside the derivatives list, or once every derived sound has started.
        // For example, with two names, completions one and two play indexes 0 and 1, and the third
        // completion finishes the word.
        if (AddWords.AddWordsVars.CurrentActiveList != AddWords.AddWordsVars.Derivatives || currentPlayingSoundIndexing == currentPlayingWord.GetComponent<WordContainer>().soundNamesToPlay.Count)
        {
            AddWords.AddWordsVars.RemoveCurrentPlayedSoundFromList();
            AddWords.AddWordsVars.SetCurrentWordHasPlayed(currentPlayingWord);
            AddWords.AddWordsVars.FindNextWordToPlay();
        }
        else
        {
            // play sound
            GetComponentInParent<AudioSource>().clip =
                FindAndPlayClip.FindAndPlayClipVars.PlayCurrentSound(
                    currentPlayingWord.GetComponent<WordContainer>().soundNamesToPlay[currentPlayingSoundIndexing]);
            GetComponentInParent<AudioSource>().Play();
            currentPlayingSoundIndexing++;

            // Each clip schedules its own follow-up, which keeps coroutine pointing at the pending
            // one so a reset can stop it.
            coroutine = StartCoroutine(OnAudioComplete());
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A direct click on a word cancels play-all mode. Both this handler and the button's
        // onClick run for the same click.
        AddWords.AddWordsVars.playAllClicked = false;
        AddWords.AddWordsVars.EmptyPlayAllList();
    }
}
