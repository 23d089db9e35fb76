using UnityEngine;

public partial class GroupCreatorShop
{
    /// <summary>
    /// Empties the pack list, destroying the rows it held.
    /// </summary>
    private void ClearListShop()
    {
        GroupCreatorShop.emptyList(this.listCreator);
    }

    /// <summary>
    /// Empties the popup's reward list, destroying its titles and rows.
    /// </summary>
    private void clear()
    {
        GroupCreatorShop.emptyList(this.list);
    }

    private static void emptyList(tk2dUIScrollableArea area)
    {
        tk2dUILayoutContainer container = area.ContentLayoutContainer;
        while (container.transform.childCount > 0)
        {
            tk2dUILayout layout = container.transform.GetChild(0).GetComponent<tk2dUILayout>();
            container.RemoveLayout(layout);
            UnityEngine.Object.Destroy(layout.gameObject);
        }
    }
}
