/*
 * Recenters the scroll area around this object when it is clicked. An enabled UICenterOnChild
 * ancestor handles it if one exists. Otherwise a clipped parent UIPanel is sprung so this object
 * sits at the panel's origin. It can also enable an assigned object's SpringPanel half a second
 * after start.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Center Scroll View on Click")]
public class UICenterOnClick : MonoBehaviour
{
    public bool centerOnStart = false;

    public GameObject scrollView;

    private void Start()
    {
        if (centerOnStart)
            StartCoroutine("CenterAfterDelay");
    }

    private IEnumerator CenterAfterDelay()
    {
        if (scrollView != null)
        {
            yield return new WaitForSeconds(0.5f);
            scrollView.GetComponent<SpringPanel>().enabled = true;
        }
    }

    /// <summary>
    /// Center the scroll view on the child.
    /// </summary>

    void Center()
    {
        var center = NGUITools.FindInParents<UICenterOnChild>(gameObject);

        if (center != null)
        {
            // A disabled UICenterOnChild means nothing happens; there is no fallback to the panel
            // path.
            if (center.enabled)
                center.CenterOn(transform);
        }
        else
        {
            var panel = NGUITools.FindInParents<UIPanel>(gameObject);

            if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
            {
                // Spring the panel to this object
                var scrollView = panel.GetComponent<UIScrollView>();
                // Negating the panel-local point moves the panel opposite the child: a child at
                // local x 100 gives target x -100.
                var targetPos = -panel.cachedTransform.InverseTransformPoint(transform.position);

                // Locked axes keep the panel's current coordinate, so the spring moves only along
                // scrollable directions.
                if (!scrollView.canMoveHorizontally)
                    targetPos.x = panel.cachedTransform.localPosition.x;
                if (!scrollView.canMoveVertically)
                    targetPos.y = panel.cachedTransform.localPosition.y;

                SpringPanel.Begin(panel.cachedGameObject, targetPos, 6f);
            }
        }
    }

    /// <summary>
    /// Center the scroll view on the child.
    /// </summary>

    void OnClick()
    {
        Center();
    }
}
