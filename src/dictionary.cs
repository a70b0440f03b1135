/*
 * Loads a localized text table as lines and looks up strings in it by label and language. Init
 * picks one of six assigned text assets by language name and splits it on newline. Reload reads
 * the matching file under the data path instead. Both replace the shared static line array that
 * GetWord scans, so one of them must run before any lookup, or every lookup returns its error
 * string. Each line holds '@'-separated columns: label, language, then text columns.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class dictionary : MonoBehaviour
{
    public TextAsset ta_qdtsDB_EN;
    public TextAsset ta_qdtsDB_FR;
    public TextAsset ta_qdtsDB_ES;
    public TextAsset ta_qdtsDB_DE;
    public TextAsset ta_qdtsDB_HU;
    public TextAsset ta_qdtsDB_RU;

    /// <summary>
    /// Shared by all instances and by the static methods. It starts empty, so GetWord returns its
    /// fallback until Init or Reload fills it.
    /// </summary>
    static UnityScript.Lang.Array s_qdts = new UnityScript.Lang.Array();


    // Methods

    public void Start()
    {
        // Keeps this component alive across scene loads, so the assigned text assets stay
        // reachable for later Init calls.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// A language string that matches none of the six names leaves the current table unchanged.
    /// </summary>
    public void Init(object as_language)
    {
        object language = as_language;
        if (RuntimeServices.EqualityOperator(language, "english"))
        {
            s_qdts = ta_qdtsDB_EN.text.Split(new char[] { '\n' });
        }
        else if (RuntimeServices.EqualityOperator(language, "french"))
        {
            s_qdts = ta_qdtsDB_FR.text.Split(new char[] { '\n' });
        }
        else if (RuntimeServices.EqualityOperator(language, "spanish"))
        {
            s_qdts = ta_qdtsDB_ES.text.Split(new char[] { '\n' });
        }
        else if (RuntimeServices.EqualityOperator(language, "german"))
        {
            s_qdts = ta_qdtsDB_DE.text.Split(new char[] { '\n' });
        }
        else if (RuntimeServices.EqualityOperator(language, "magyar"))
        {
            s_qdts = ta_qdtsDB_HU.text.Split(new char[] { '\n' });
        }
        else if (RuntimeServices.EqualityOperator(language, "russian"))
        {
            s_qdts = ta_qdtsDB_RU.text.Split(new char[] { '\n' });
        }
    }

    public static string GetWord(string as_label, string as_language, int ai_columnIdx)
    {
        string textValue = null;
        string[] s_columns = null;
        bool b_searching = true;
        int index = 0;
        // This is the fallback when no line matches. For example, a missing label "M_Options"
        // gives "M_Options ERROR".
        textValue = RuntimeServices.op_Addition(as_label, " ERROR");
        // Lines are scanned in order and the scan stops at the first match, so a later duplicate
        // label/language pair is never reached.
        while (b_searching && (index < s_qdts.length))
        {
            s_columns = ((string[]) RuntimeServices.Coerce(UnityScript.Lang.UnityRuntimeServices.Invoke(s_qdts[index], "Split", new object[] { '@' }, typeof(MonoBehaviour)), typeof(string[])));
            // Lines with fewer than two columns, such as blank ones, are skipped. Example: the
            // line "M_Title01@english@Main Menu" with language "english" and column 2 yields "Main
            // Menu".
            if ((s_columns.Length > 1) && (s_columns[0] == as_label) && (s_columns[1] == as_language))
            {
                b_searching = false;
                // NormalizeArrayIndex lets a negative column index count from the end of the
                // line's columns.
                textValue = s_columns[RuntimeServices.NormalizeArrayIndex(s_columns, ai_columnIdx)];
                // Turns the two-character sequence backslash-n stored in the table into a real
                // line break.
                textValue = textValue.Replace(@"\n", "\n");
            }
            index = checked(index + 1);
        }
        return textValue;
    }

    public static void Reload()
    {
        string path = null;
        if (Application.isEditor)
        {
            if (profile.language == "english")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_EN.txt");
            }
            else if (profile.language == "french")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_FR.txt");
            }
            else if (profile.language == "spanish")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_ES.txt");
            }
            else if (profile.language == "german")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_DE.txt");
            }
            else if (profile.language == "russian")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_RU.txt");
            }
            else if (profile.language == "magyar")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_HU.txt");
            }
        }
        else
        {
            if (profile.language == "english")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_EN.txt");
            }
            else if (profile.language == "french")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_FR.txt");
            }
            else if (profile.language == "spanish")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_ES.txt");
            }
            else if (profile.language == "german")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_DE.txt");
            }
            else if (profile.language == "russian")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_RU.txt");
            }
            else if (profile.language == "magyar")
            {
                path = RuntimeServices.op_Addition(Application.dataPath, @"/qdtsDBunicode_HU.txt");
            }
        }
        // Replaces the whole table with the file's lines, read from disk on every call.
        // ReadAllLines drops the line endings.
        s_qdts = System.IO.File.ReadAllLines(path);
    }
}
