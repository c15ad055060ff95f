/*
 * Keeps the renderers under this object drawn in step with an NGUI widget. Start walks the
 * hierarchy once and collects per-renderer material instances. Each Update takes the widget's
 * render queue plus renderQueue and writes it to those materials, but only when the value has
 * changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIFxRQWidget : MonoBehaviour
{
    public UIWidget widget;
    public int renderQueue = 1;
    List<Material> mats = new List<Material>();
    int lastQueue = -1;
    List<Material[]> srcMats = new List<Material[]>();
    // Use this for initialization
    void Start()
    {
        // Objects carrying a UIPanel are skipped themselves, but DoAllChild still visits their
        // children.
        DoAllChild(gameObject, (GameObject go) =>
        {
            if (go.GetComponent<UIPanel>() != null)
            {
                return;
            }
            Renderer ren = go.GetComponent<Renderer>();
            if (ren == null)
            {
                return;
            }
            Material[] matsD = ren.sharedMaterials;
            if (matsD == null || matsD.Length == 0)
            {
                return;
            }
            srcMats.Add(matsD);
            // Reading materials gives this renderer its own instances, so the queue changes below
            // do not touch the shared assets.
            Material[] mate = ren.materials;
            mats.AddRange(mate);
        });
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
        if (widget.drawCall == null)
        {
            if (widget.panel == null)
            {
                return;
            }
            // Before the widget has a draw call, the queue is placed just past the panel's draw
            // calls. For example, starting queue 3000 with 2 draw calls and renderQueue 1 gives
            // 3003.
            queue = widget.panel.startingRenderQueue + widget.panel.drawCalls.Count;
        }
        else
        {
            queue = widget.drawCall.finalRenderQueue;
        }
        queue += renderQueue;
        if (lastQueue != queue)
        {
            for (int i = 0; i < mats.Count; i++)
            {
                if (mats[i] != null)
                {
                    mats[i].renderQueue = queue;
                }
            }
            lastQueue = queue;
        }
    }
}
