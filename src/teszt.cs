/*
 * Calls guiGlobal.Init when the component starts and draws a 128-pixel button labelled "random" at
 * (50, 300); szia prints a message to the console.
 */
using UnityEngine;

[System.Serializable]
public class teszt : MonoBehaviour{
	
	public Texture t_texture;
	public Texture t_button;
	public Texture t_button2;
	
	public Material m_guiMaterial;
	private float f_alpha;
	private int i_direction = -1;
	
	private float[] f_alphaSave;
	
	public GameObject go_showInfo;
	
	public Matrix4x4 tRotation;
	public float f_angle	=	30;
	public bool	b_rotate;
	
	public GameObject	go_lec;
	
	public GUISkin skin;
	
	public float f_value;
	public GameObject go;
	
	public void  Start (){
		guiGlobal.Init();
	}
	
	public void  OnGUI (){
		// GUI.Button returns true only on the frame the button is clicked.
		if(GUI.Button(new Rect(50, 300, 128, 128), "random")){
			for (var i=1; i<=20; i++){
			}
		}
	}
	
	public void  WindowFunction (){
	}
	
	public void  szia (){
		print("szia");
	}
}
