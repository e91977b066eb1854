/*
 * Orders panels by their place in panelRTFs. Panel i's canvas overrides sorting at 2i, and every
 * Renderer below it, inactive ones included, gets 2i+1. Each panel's renderers therefore draw over
 * their own panel but under the next one; for example, index 3 gives 6 and 7. The renderer order
 * is kept per panel for renderers handled later.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class UIDepth : MonoBehaviour
{

    public static UIDepth self;
    public RectTransform[] panelRTFs;

    public Dictionary<RectTransform,int> panelRenderOrderDic = new Dictionary<RectTransform,int>();

    void Awake()
    {
        self = this;
    }

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            Canvas panelCVS = panelRTFs[i].GetComponent<Canvas>();
            if (panelRTFs[i].GetComponent<GraphicRaycaster>() == null)
            {
                panelRTFs[i].gameObject.AddComponent<GraphicRaycaster>();
                // The raycaster brings a canvas along when the panel had none.
                panelCVS = panelRTFs[i].GetComponent<Canvas>();
            }
            panelCVS.overrideSorting = true;
            panelCVS.sortingOrder = 2 * i;

            Renderer[] renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);
            int renderOrder = 2 * i + 1;
            for (int j = 0; j < renders.Length; j++)
            {
                renders[j].sortingOrder = renderOrder;
            }
            panelRenderOrderDic.Add(panelRTFs[i],renderOrder);
        }
    }

    public void SetChangeRendersDepth(RectTransform panelRTF,Renderer[] renders)
    {
        // Start must have run and the panel must be in panelRTFs, or this lookup throws
        // KeyNotFoundException.
        int renderOrder = panelRenderOrderDic[panelRTF];
        for (int j = 0; j < renders.Length; j++)
        {
            renders[j].sortingOrder = renderOrder;
        }
    }
}
