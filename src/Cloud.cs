using UnityEngine;

[System.Serializable]
/// One cloud of the main menu's sky: its x on the screen and its picture.
public class Cloud
{
	public float f_x;
	public Texture t_cloud;
}
