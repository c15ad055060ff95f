/*
 * Matches the renderers on this object and its children to an NGUI widget's render queue and
 * sorting order. Start collects the renderers once. Update takes queue and order from the widget's
 * draw call, or from its panel when there is none, and adds the two offsets. It rewrites every
 * collected renderer only when either value has changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

class UISortBehavior : MonoBehaviour
{
    public UIWidget widget;
    public bool runOnlyOnce;
    int lastOrder;
    public int rendererOrderOffect;

    public int rendererQOffset = 1;
    int lastQueue = -1;
    List<Renderer> mRenders = new List<Renderer>();
    public void Start()
    {
        Renderer[] render = GetComponents<Renderer>();
        Renderer[] cr = GetComponentsInChildren<Renderer>();

        mRenders.AddRange(render);
        mRenders.AddRange(cr);
    }

    void DoAllChild(GameObject obj, Action<GameObject> a)
    {
        if (obj == null)
        {
            return;
        }
        a(obj);
        Transform preTans = obj.transform;
        for (int i = 0; i < preTans.childCount; ++i)
        {
            Transform tans = preTans.GetChild(i);
            this.DoAllChild(tans.gameObject, a);
        }
    }

    void Update()
    {
        CheckQueue();
    }

    void CheckQueue()
    {
        if (widget == null)
        {
            return;
        }
        int queue = 0;

        int order = 0;
        if (widget.drawCall == null)
        {
            if (widget.panel == null)
            {
                return;
            }
            queue = widget.panel.startingRenderQueue + widget.panel.drawCalls.Count;
            // Without a draw call, the panel's sortingOrder stands in for the draw call's.
            order = widget.panel.sortingOrder;
        }
        else
        {
            queue = widget.drawCall.finalRenderQueue;
            order = widget.drawCall.sortingOrder;
        }
        queue += rendererQOffset;
        order += rendererOrderOffect;
        if (lastQueue != queue || lastOrder != order)
        {
            for (int j = 0; j < mRenders.Count; j++)
            {
                if (mRenders[j] != null)
                {
                    // materials returns per-renderer instances, so setting renderQueue here leaves
                    // the shared assets unchanged.
                    Material[] m = mRenders[j].materials;

                    foreach (Material e in m)
                    {
                        e.renderQueue = queue;
                    }
                    mRenders[j].sortingOrder = order;
                }
            }
            lastQueue = queue;
            lastOrder = order;
        }
    }
}

/// <summary>
/// Plain holder for a renderer with its materials, sorting order and render queue.
/// </summary>
public class RenderEditor
{
    public Renderer render;
    public Material[] materials;
    public int sortingOrder;
    public int renderQueue;
}
