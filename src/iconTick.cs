/*
 * Turns a timing result into a particle burst at the icon, then hides the icon. Perfect and Good
 * spawn the good effect, and Early and Late spawn the bad one.
 */
using UnityEngine;

[System.Serializable]
public class iconTick : MonoBehaviour
{
    private GameObject go_particle;
   
	public void SetKey()
	{
		
	}

    public void PressKey(object as_result)
    {
        // Any other string, or an argument that is not a string (null after the cast), matches no
        // case, so nothing happens.
        string result = as_result as string;
        
        switch (result) {
            case "Perfect":
                ShowParticle("Good");
                break;
            case "Good":
                ShowParticle("Good");
                break;
            case "Early":
                ShowParticle("Bad");
                break;
            case "Late":
                ShowParticle("Bad");
                break;
        }
    }

    public void Disable()
    {
        ShowParticle("Bad");
    }

    public void ShowParticle(string as_result)
	{
        if (as_result == "Good")
            go_particle = (GameObject)Instantiate(Resources.Load("ParticleFX/ArrowGoodFX"));
        if (as_result == "Bad")
            go_particle = (GameObject)Instantiate(Resources.Load("ParticleFX/ArrowBadFX"));
        go_particle.transform.position = transform.position;
        // The effect is spawned as a separate object, so it outlives the icon being deactivated on
        // the next line and is destroyed after 5 seconds.
        Destroy (go_particle, 5);
        gameObject.SetActiveRecursively(false);
	}

}
