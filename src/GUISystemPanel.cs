/*
 * Shared message dialog, cached lazily from the scene's UIRoot or registered by Awake or
 * OnInitialize. Open looks up a localized string by key and shows it under the system title.
 * OpenWithString sets both texts directly and stores an optional callback, which OnClose runs once
 * and then clears.
 */
using UnityEngine;

public class GUISystemPanel : MonoBehaviour, IGUISingleton
{
    private static GUISystemPanel s_instance = null;
    public static GUISystemPanel instance
    {
        get
        {
            if (s_instance == null)
            {
                UIRoot uiRoot = FindObjectOfType<UIRoot>();
                // Passing true also searches inactive children, so a hidden panel is still found.
                s_instance = uiRoot.GetComponentInChildren<GUISystemPanel>(true);
            }
            return s_instance;
        }
    }


    public UILabel m_title;
    public UILabel m_description;

    private OnCloseSystemPanel onCloseSystemPanel;
	
	public void OnInitialize()
	{
        s_instance = this;
	}

	void Awake()
	{
        s_instance = this;
	}

	void OnDestroy()
	{
        // Clearing the reference makes the next access search the scene again.
        s_instance = null;
	}
	
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		
	}

    public delegate void OnCloseSystemPanel();

    public void Open(string internalName, string subString="", OnCloseSystemPanel del = null)
    {
		string mainString = DataManager.instance.String.Get(internalName);

		// A key with no string is shown as it stands and subString is dropped; otherwise subString
		// is appended.
		if(string.IsNullOrEmpty(mainString))
		{
			mainString = internalName;
		}
		else
		{
			mainString = mainString + subString;
		}

        string systemAlert = DataManager.instance.String.Get("ui_system_message_title");

        OpenWithString(systemAlert, mainString, del);
    }

    public void OpenWithString(string titleString, string mainString, OnCloseSystemPanel del = null)
    {
        m_title.text = titleString;
        m_description.text = mainString;

		gameObject.SetActive(true);

        // A callback that has not run yet is replaced by the new one.
        onCloseSystemPanel = del;

        SendMessage("OpenAnimation", SendMessageOptions.DontRequireReceiver);
    }
    
    public void OnClose()
    {
        SendMessage("CloseAnimation", SendMessageOptions.DontRequireReceiver);
        
        if(onCloseSystemPanel != null)
        {
            onCloseSystemPanel();
            onCloseSystemPanel = null;
        }
    }
}
