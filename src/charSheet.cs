/*
 * Holds one character's attributes and converts them to and from a single comma-separated record
 * of 27 fields. SetProperties fills the fields from that record by position, and GetProperties
 * writes them back in the same order, so the output of GetProperties can be fed back to
 * SetProperties. Text fields are copied as they are, and numeric ones go through int.Parse.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class charSheet : MonoBehaviour
{
    /// <summary>
    /// This is index 0 of the record, and each field below follows in record order.
    /// </summary>
    public string type;

    public string superHorseType;

    public string typeName;

    public string prefab;

    public string place;

    /// <summary>
    /// Index 5 of the record; this and every other int field must be a plain integer string, or
    /// int.Parse throws.
    /// </summary>
    public int gold;

    public int counter;

    /// <summary>
    /// Index 7 is stored as raw text, so any list inside it must use a separator other than a
    /// comma, or the split shifts every later field.
    /// </summary>
    public string items;

    public string illness;

    public int illnessCounter;

    public int illnessCounterModifier;

    public int level;

    public int relaxRegeneration;

    public int relax;

    public int mood;

    public int strength;

    public int speed;

    public int stamina;

    public int dexterity;

    public int reflex;

    public int constitution;

    public int temperamentum;

    public int intelligence;

    public int moodRegeneration;

    public string tempData;

    public string icon;

    public string material;

    public charSheet()
    {
    }

    /// <summary>
    /// Splits on every comma with no trimming or quoting, so spaces stay part of the values and
    /// empty entries stay as empty strings.
    /// </summary>
    public void SetProperties(string a_prop)
    {
        SetProperties(a_prop.Split(new char[1]
        {
            ','
        }));
    }

    /// <summary>
    /// Reads fields strictly by position 0 to 26. Fewer than 27 entries throws
    /// IndexOutOfRangeException partway through, leaving the earlier fields already set, and
    /// entries beyond index 26 are ignored.
    /// </summary>
    public void SetProperties(string[] as_properties)
    {
        type = as_properties[0];
        superHorseType = as_properties[1];
        typeName = as_properties[2];
        this.prefab = as_properties[3];
        place = as_properties[4];
        // int.Parse rejects decimals and blanks: "0.5" or "" throws FormatException here or at any
        // later numeric index.
        gold = int.Parse(as_properties[5]);
        counter = int.Parse(as_properties[6]);
        items = as_properties[7];
        illness = as_properties[8];
        illnessCounter = int.Parse(as_properties[9]);
        illnessCounterModifier = int.Parse(as_properties[10]);
        level = int.Parse(as_properties[11]);
        relaxRegeneration = int.Parse(as_properties[12]);
        relax = int.Parse(as_properties[13]);
        mood = int.Parse(as_properties[14]);
        strength = int.Parse(as_properties[15]);
        speed = int.Parse(as_properties[16]);
        stamina = int.Parse(as_properties[17]);
        dexterity = int.Parse(as_properties[18]);
        reflex = int.Parse(as_properties[19]);
        constitution = int.Parse(as_properties[20]);
        temperamentum = int.Parse(as_properties[21]);
        intelligence = int.Parse(as_properties[22]);
        moodRegeneration = int.Parse(as_properties[23]);
        // Indices 24 to 26 are text fields again and are copied without checks.
        tempData = as_properties[24];
        icon = as_properties[25];
        material = as_properties[26];
    }

    /// <summary>
    /// Appends each field after a comma in the same order SetProperties reads them, giving 27
    /// values and 26 commas; integers are written in plain decimal form.
    /// </summary>
    public string GetProperties()
    {
        string s_properties = null;
        s_properties = type;
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), superHorseType);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), typeName);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), prefab);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), place);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), gold);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), counter);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), items);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), illness);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), illnessCounter);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), illnessCounterModifier);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), level);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), relaxRegeneration);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), relax);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), mood);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), strength);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), speed);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), stamina);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), dexterity);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), reflex);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), constitution);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), temperamentum);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), intelligence);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), moodRegeneration);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), tempData);
        s_properties = RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), icon);
        // The last field is added in the return, so no trailing comma is written.
        return RuntimeServices.op_Addition(RuntimeServices.op_Addition(s_properties, ","), material);
    }

    public void Main()
    {
    }
}
