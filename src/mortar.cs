/*
 * Runs a three-herb mixing container: each herb name passed to AddComponent is stored, and the
 * third one starts StartHerbMix, which looks for a recipe in the profile. On a match it hands the
 * recipe level to the Mixing object and waits for ArrowsEnd; a good result goes to
 * GoodCombination, which builds a ready item the player can pick up by clicking. A failed minigame
 * refunds the herbs, while an unknown recipe consumes them and plays WrongCombination. The flags
 * b_active, b_itemReady, b_picked and b_shopActive are shared by all these paths and decide what a
 * mouse click does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class mortar : MonoBehaviour
{
private GameObject prof;

private profile properties;

/// <summary>
/// Names of the herbs added so far; it never holds more than three before a mix starts, because the
/// third add starts the mix and sets b_active false.
/// </summary>
private ArrayList s_items = new ArrayList();

public GameObject go_particleGood;

public GameObject go_particleWrong;

public GameObject go_particleItem;

public GameObject go_itemSelect;

private GameObject go_item;

/// <summary>
/// The finished item, filled by GoodCombination and cleared by Init or BuyItem.
/// </summary>
private Item o_item = new Item();

private itemCollider sc_itemCollider;

private bool b_itemReady = false;

private GameObject go_shop;

private GameObject go_itemParticle;

private bool b_picked = false;

private bool b_shopActive = false;

private GameObject go_tutorial;

private string s_tutorialText;

private bool b_active = true;

private GameObject go_mixing;

private string s_itemName;

public virtual void Start()
{
	prof = GameObject.Find("profile");
	properties = (profile)prof.GetComponent(typeof(profile));
	go_shop = GameObject.Find("Shop");
	go_tutorial = GameObject.Find("Tutorial");
	go_mixing = GameObject.Find("Mixing");
	sc_itemCollider = (itemCollider)gameObject.GetComponent(typeof(itemCollider));
	// Builds the tutorial message as two dictionary entries joined by a semicolon, the same format
	// used for the attention messages below.
	s_tutorialText = RuntimeServices.op_Addition(dictionary.GetWord("M_MortarTutorial", profile.language, 2), (object)";");
	s_tutorialText = RuntimeServices.op_Addition((object)s_tutorialText, dictionary.GetWord("M_MortarTutorial", profile.language, 3));
	// Puts every animation state on layer 1, as StartHerbMix does again before a failed mix.
	var enumerator = UnityRuntimeServices.GetEnumerator(((Component)this).animation);
	while (enumerator.MoveNext())
	{
		object o = enumerator.Current;
		RuntimeServices.SetProperty(o, "layer", (object)1);
		UnityRuntimeServices.Update(enumerator, o);
	}
}

public virtual void OnMouseDown()
{
	// While a mix is running b_active is false, so every click is ignored until one of the result
	// coroutines sets it back.
	if (b_active)
	{
		// With a finished item, clicks toggle holding it: picking moves the item's texture and
		// properties onto the cursor, and a second click puts it back.
		if (b_itemReady)
		{
			if (b_picked)
			{
				PutDownItem();
			}
			else
			{
				b_picked = true;
				SetParticle(false);
				mouseCursor.SetCursor(o_item.t_texture);
				properties.o_currentIcon.SetProperties(o_item.GetProperties());
				properties.o_currentItem.Clear();
			}
		}
		else if (properties.o_currentIcon.icon == string.Empty)
		{
			go_shop.SendMessage("SetIconPosition", true);
			go_shop.SendMessage("Refresh", 1);
			// In tutorial mode the first click opens the tutorial instead of the shop;
			// TutorialClose then calls ClickWithoutIcon.
			if (profile.b_tutorial && !b_shopActive)
			{
				mouseCursor.SetCursor("DefaultCursor_icon");
				go_tutorial.SendMessage("InitTutorial", s_tutorialText);
				go_tutorial.SendMessage("RegisterCaller", gameObject);
			}
			else if (s_items.Count != 3)
			{
				ClickWithoutIcon();
			}
		}
		else
		{
			go_shop.SendMessage("SetIconPosition", false);
		}
	}
}

public virtual void OnDisable()
{
	// A finished item that was never taken is credited as a flat 30 money; otherwise the loose
	// herbs are refunded.
	if (b_itemReady)
	{
		profile.money = checked(profile.money + 30);
	}
	else
	{
		EmptyMortar();
	}
}

public virtual void Init()
{
	o_item.Clear();
	SetParticle(false);
	sc_itemCollider.enabled = true;
}

public virtual void AddComponent(string as_itemName)
{
	s_items.Add(as_itemName);
	if (s_items.Count == 3)
	{
		// Only the exact count of 3 starts the mix.
		StartCoroutine_Auto(StartHerbMix());
	}
}

public virtual IEnumerator StartHerbMix()
{
	bool b_noMatch = true;
	int index = 0;
	string[] combination = null;
	ArrayList items = new ArrayList();
	int i_itemLevel = 0;
	b_active = false;
	// The names are copied into a local list, which the recipe search below reads.
	foreach (object item in s_items)
	{
		items.Add(item);
	}
	b_shopActive = false;
	go_shop.SendMessage("SetShop", false);
	// Each recipe is a comma-separated string whose first three fields are herbs and whose fourth
	// is the result. Matching uses Contains, so herb order does not matter and the first matching
	// recipe wins.
	while (b_noMatch && index < properties.s_herbCombination.Length)
	{
		combination = properties.s_herbCombination[index].Split(',');
		if (items.Contains(combination[0]) && items.Contains(combination[1]) && items.Contains(combination[2]))
		{
			b_noMatch = false;
			s_itemName = combination[3];
			i_itemLevel = UnityBuiltins.parseInt(properties.GetItemProperty(s_itemName, "level"));
		}
		index = checked(index + 1);
	}
	// On a match s_items is kept and the Mixing animation ping-pongs without a time limit.
	// ArrowsEnd later clears the herbs or refunds them.
	if (!b_noMatch)
	{
		go_mixing.SendMessage("StartArrows", i_itemLevel);
		animation["Mixing"].wrapMode = WrapMode.PingPong;
		animation.Play("Mixing");
		yield break;
	}
	// No recipe matched: the herbs are dropped without a refund, and the animation plays for twice
	// its length, one forward and back cycle.
	s_items.Clear();
	foreach (AnimationState state in animation)
	{
		state.layer = 1;
	}
	animation["Mixing"].wrapMode = WrapMode.PingPong;
	animation.Play("Mixing");
	yield return new WaitForSeconds(animation["Mixing"].length * 2f);
	animation.CrossFade("Idle", 1f);
	StartCoroutine_Auto(WrongCombination());
}

public virtual IEnumerator ArrowsEnd(bool ab_result)
{
	if (ab_result)
	{
		s_items.Clear();
		StartCoroutine_Auto(GoodCombination());
		yield break;
	}
	// A failed minigame refunds every herb through EmptyMortar before resetting the flags, unlike
	// the no-match path.
	EmptyMortar();
	animation.CrossFade("Idle", 1f);
	go_particleWrong.particleEmitter.emit = true;
	yield return new WaitForSeconds(2f);
	go_particleWrong.particleEmitter.emit = false;
	go_tutorial.SendMessage("InitAttention", RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Attention", profile.language, 2), (object)";"), dictionary.GetWord("M_MixArrowBad", profile.language, 3)));
	go_tutorial.SendMessage("ResetCaller");
	b_itemReady = false;
	go_itemSelect.active = true;
	go_itemSelect.SendMessage("SetTooltip", string.Empty);
	go_itemSelect.active = false;
	b_shopActive = false;
	b_picked = false;
	b_active = true;
}

public virtual IEnumerator GoodCombination()
{
	string[] att = null;
	string[] attributes = null;
	animation.CrossFade("Idle", 1f);
	go_particleGood.audio.Play();
	go_particleGood.particleEmitter.emit = true;
	yield return new WaitForSeconds(2f);
	go_particleGood.particleEmitter.emit = false;
	sc_itemCollider.enabled = false;
	att = properties.GetItemProperties(s_itemName);
	gameObject.SendMessage("SetItem", s_itemName, SendMessageOptions.DontRequireReceiver);
	SetParticle(true);
	o_item.SetProperties(att);
	// Gold -1 marks the item as made here rather than bought.
	o_item.gold = -1;
	// The cursor texture is "Icons/" plus the item's icon name plus "_c". The eighth property is
	// split on semicolons, and its first field becomes the collider name.
	o_item.t_texture = (Texture)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Icons/", (object)o_item.icon), "_c"));
	attributes = att[7].Split(';');
	o_item.s_collider = attributes[0];
	go_tutorial.SendMessage("InitAttention", RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Attention", profile.language, 2), (object)";"), dictionary.GetWord("M_Mixsuccess", profile.language, 3)));
	go_tutorial.SendMessage("RegisterCaller", gameObject);
	go_itemSelect.active = true;
	go_itemSelect.SendMessage("SetTooltip", dictionary.GetWord("T_Potion", profile.language, 2));
	go_itemSelect.active = false;
	b_itemReady = true;
	b_shopActive = false;
	b_picked = false;
	b_active = true;
	// The name is cleared only after all item data has been read from it.
	s_itemName = string.Empty;
}

public virtual IEnumerator WrongCombination()
{
	go_particleWrong.particleEmitter.emit = true;
	yield return new WaitForSeconds(2f);
	go_particleWrong.particleEmitter.emit = false;
	go_tutorial.SendMessage("InitAttention", RuntimeServices.op_Addition(RuntimeServices.op_Addition(dictionary.GetWord("M_Attention", profile.language, 2), (object)";"), dictionary.GetWord("M_Mixbad", profile.language, 3)));
	go_tutorial.SendMessage("ResetCaller");
	b_itemReady = false;
	go_itemSelect.active = true;
	go_itemSelect.SendMessage("SetTooltip", string.Empty);
	go_itemSelect.active = false;
	b_shopActive = false;
	b_picked = false;
	b_active = true;
}

public virtual void SetParticle(bool ab_value)
{
	if (ab_value)
	{
		go_particleItem.particleEmitter.emit = true;
	}
	else
	{
		go_particleItem.particleEmitter.emit = false;
	}
}

/// <summary>
/// Refunds every stored herb: its "gold" property is added to money, and the herb goes back to
/// inventory. For example, herbs worth 5 and 8 add 13. The list is emptied afterwards.
/// </summary>
public virtual void EmptyMortar()
{
	int i_gold = default(int);
	var enumerator = UnityRuntimeServices.GetEnumerator(s_items);
	while (enumerator.MoveNext())
	{
		object o = enumerator.Current;
		i_gold = UnityBuiltins.parseInt(properties.GetItemProperty((string)RuntimeServices.Coerce(o, typeof(string)), "gold"));
		profile.money = checked(profile.money + i_gold);
		properties.AddInventoryHerb((string)RuntimeServices.Coerce(o, typeof(string)));
		UnityRuntimeServices.Update(enumerator, o);
	}
	s_items.Clear();
}

/// <summary>
/// Toggles the shop. Closing it also refunds the herbs already in the mortar.
/// </summary>
public virtual void ClickWithoutIcon()
{
	if (!b_shopActive)
	{
		b_shopActive = true;
		go_shop.SendMessage("SetShop", true);
		go_shop.SendMessage("Refresh", 1);
	}
	else
	{
		b_shopActive = false;
		go_shop.SendMessage("SetShop", false);
		EmptyMortar();
	}
}

public virtual void BuyItem(bool ab_success)
{
	// After a successful sale the ready item is dropped, and the mortar is free for a new mix.
	if (ab_success)
	{
		b_itemReady = false;
		b_picked = false;
		gameObject.SendMessage("SetItem", string.Empty, SendMessageOptions.DontRequireReceiver);
		o_item.Clear();
		b_shopActive = false;
		go_itemSelect.active = true;
		go_itemSelect.SendMessage("SetTooltip", string.Empty);
		go_itemSelect.active = false;
	}
}

public virtual void ItemFocusChanged()
{
	EmptyMortar();
	if (b_itemReady)
	{
		b_picked = false;
		SetParticle(true);
	}
	else
	{
		b_shopActive = false;
		go_shop.SendMessage("SetShop", false);
	}
}

public virtual void ShopOff()
{
	ItemFocusChanged();
	b_shopActive = false;
}

public virtual void TutorialClose()
{
	ClickWithoutIcon();
}

public virtual void AnswerOK()
{
	string tutorialText = null;
	if (profile.b_tutorial)
	{
		tutorialText = RuntimeServices.op_Addition(dictionary.GetWord("M_PotionTutorial", profile.language, 2), (object)";");
		tutorialText = RuntimeServices.op_Addition((object)tutorialText, dictionary.GetWord("M_PotionTutorial", profile.language, 3));
		go_tutorial.SendMessage("InitTutorial", tutorialText);
		go_tutorial.SendMessage("ResetCaller");
	}
}

public virtual void PutDownItem()
{
	// Puts a held item back: its particle shows again, and the cursor and the current icon are
	// reset.
	if (b_itemReady)
	{
		b_picked = false;
		SetParticle(true);
		mouseCursor.SetCursor("DefaultCursor_icon");
		properties.o_currentIcon.Clear();
	}
}
}
