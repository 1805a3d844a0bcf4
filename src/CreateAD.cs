/*
 * Creates the ads prefab once: if no object named AdsManager exists, it instantiates ads, renames
 * it and keeps it across scenes.
 */
using UnityEngine;

public class CreateAD : MonoBehaviour
{
    public GameObject ads;
    private void Awake()
    {
        if (!GameObject.Find("AdsManager")) {
            GameObject g = Instantiate(ads);
            // Renaming drops the "(Clone)" suffix that Instantiate adds, so later GameObject.Find
            // calls find this object and no second copy is made.
            g.name= "AdsManager";
            DontDestroyOnLoad(g);
        }
    }
    
}
