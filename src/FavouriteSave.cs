/*
 * Serializable wrapper holding the list of saved favourite entries.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FavouriteSave
{
    public List<FavouriteSaveContainer> favouriteList = new List<FavouriteSaveContainer>();
}
