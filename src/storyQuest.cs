using UnityEngine;
using Array = UnityScript.Lang.Array;

public partial class story
{
    // The quests open to the current horse: those of its level, and a superhorse's own quest,
    // in the six entries of PushStory.
    public string[] LoadQuest()
    {
        string[] s_horseProperties = profile.horsesProperties[properties.boxIdx].Split(',');
        string s_level = s_horseProperties[11];
        string s_superHorseType = s_horseProperties[1];
        Array a_content = new Array();
        for (int i = 0; i < profile.itemProperties.Length; i++)
        {
            string[] s_quest = profile.itemProperties[i].Split(',');
            if (s_quest[0] == "Quest" && s_quest[11] == s_level && (s_quest[1] == string.Empty || s_quest[1] == s_superHorseType))
                PushStory(a_content, s_quest);
        }
        return (string[])a_content.ToBuiltin(typeof(string));
    }
}
