/*
 * Sets the title label's color on Start and logs it; Awake, OnClick and Update are empty.
 */
using UnityEngine;

public class TestController : MonoBehaviour 
{
    public UILabel title;
    private UIButton _btn;

    void Awake()
    {
    }

    public void OnClick()
    {
    }

    void Start()
    {
        title.color     = new Color(255, 255, 255);
        Debug.Log                      (title.color);
    }
	
	// Update is called once per frame
	void Update () {	
	    
	}
}
