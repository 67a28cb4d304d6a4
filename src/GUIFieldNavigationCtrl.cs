/*
 * Builds and lays out the list of field theme entries. Awake adds one list item per non-event
 * theme to the grid and initialises it with this controller. The grid uses CustomSort, and Start
 * repositions it at the end of the first frame. The list items call ClosePanel, which closes the
 * menu panel that holds this list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIFieldNavigationCtrl : MonoBehaviour {
    public GameObject m_fieldListItemPref;
    public UIGrid m_grid;
    public GUIMenuPanel m_menuPanel;

    private List<GUIFieldListItem> m_fieldListItems = new List<GUIFieldListItem>();

    public GUIFieldNavigationCtrl() {

    }

    void Awake() {
        // Set before the items are added so every later Reposition orders the children by this
        // comparison.
        m_grid.onCustomSort = CustomSort;

        int i = 0;
        foreach (KeyValuePair<int, GameThemeData> pair in DataManager.instance.GameTheme.GetAllDatas()) {
            if (pair.Value.IsEventTheme) {
                continue;
            }

            // The counter only moves for non-event themes, so the names stay consecutive:
            // theme_001, theme_002 and so on.
            i++;
            GameObject newListItem = NGUITools.AddChild(m_grid.gameObject, m_fieldListItemPref);
            newListItem.name = "theme_" + i.ToString("000");

            GUIFieldListItem GUIFieldListItem = newListItem.GetComponent<GUIFieldListItem>();
            GUIFieldListItem.Init(pair.Value.InternalName, this);
            m_fieldListItems.Add(GUIFieldListItem);
        }
    }

    void Start() {
        StartCoroutine(RepositionGrid());
    }

    /// <summary>
    /// Waits until the end of the frame before Reposition so the items added in Awake are part of
    /// the layout.
    /// </summary>
    IEnumerator RepositionGrid() {
        yield return new WaitForEndOfFrame();
        m_grid.Reposition();
    }

    /// <summary>
    /// Flips a result of -1 or 1 so names sort in descending order, for example theme_003 before
    /// theme_001; 0 and any other value pass through unchanged.
    /// </summary>
    public static int CustomSort(Transform x, Transform y) {
        int sign = x.name.CompareTo(y.name);
        if (sign == -1) {
            sign = 1;
        }
        else if (sign == 1) {
            sign = -1;
        }
        return sign;
    }

    public void ClosePanel() {
        m_menuPanel.ClosePanel();
    }
}
