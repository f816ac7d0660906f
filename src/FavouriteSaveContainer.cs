/*
 * Serializable favourite entry pairing a lesson string with an English word.
 */
using System;

[Serializable]
public class FavouriteSaveContainer
{
    public string lesson;
    public string EnglishWord;
}
