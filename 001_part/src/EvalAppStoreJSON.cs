using UnityEngine;

[System.Serializable]
public class EvalAppStoreJSON : MonoBehaviour
{
    /// <summary>
    /// Ignores both arguments and always returns the same string, whatever JSON or key is passed.
    /// </summary>
    public static object evalAppStoreJson(string jsonText, string key)
    {
        return "abc";
    }

    public static string getIconURL(string jsonText)
    {
        return "abc";
    }

    /// <summary>
    /// Always returns 0.1, regardless of input.
    /// </summary>
    public static float getPrice(string jsonText)
    {
        return 0.1f;
    }

    public void Main()
    {
    }
}
