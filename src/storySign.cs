using UnityEngine;

// A sign beside the story: a click lists what it offers and opens the choice
// (s_type: SelectDerby, SelectQuest or SelectTraining).
public class storySign : MonoBehaviour
{
	public string s_type;

	public void OnMouseDown()
	{
		story o_story = (story)GameObject.Find("Story").GetComponent(typeof(story));
		if (s_type == "SelectTraining") o_story.LoadTraining("Training");
		else
		{
			o_story.b_questDerby = s_type == "SelectQuest";
			o_story.Refresh2(1);
		}
		o_story.ShowWindow(s_type);
	}
}
