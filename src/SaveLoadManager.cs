/// <summary>
/// Saves and loads the progress of the lesson chosen in the book menu, through lib.Storage.
/// </summary>
public class SaveLoadManager
{
    public static readonly SaveLoadManager Instance = new SaveLoadManager();

    /// <summary>The lesson chosen in the book menu, such as "L1".</summary>
    public string lessonID;

    /// <summary>Fills <paramref name="into"/> from what is saved under the key, if anything.</summary>
    public void Load<T>(string key, T into)
    {
        if (lib.Storage.Instance.DataSaveExists(key))
        {
            lib.Storage.Instance.LoadData(key, into);
        }
    }

    public void Save<T>(string key, T obj)
    {
        lib.Storage.Instance.SaveData(key, obj);
    }
}
