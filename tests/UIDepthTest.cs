/*
 * Checks the sorting set up at Start: panel i gets canvas order 2i with override sorting and one
 * GraphicRaycaster, and each renderer in a panel, inactive or passed in later, gets the panel's
 * order plus one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UIDepthTest : SceneTest
{
    static int Order(EnumUIType t) => MenuScene.Panel(t).GetComponent<Canvas>().sortingOrder;

    [Fact]
    public void StartSortsEachPanelAndItsRenderersInactiveOnesToo()
    {
        scene = MenuScene.Build();
        GameObject hidden = new GameObject("Effect");
        hidden.transform.parent = MenuScene.Panel(EnumUIType.TaskPanel).transform;
        hidden.SetActive(false);
        Renderer r = hidden.AddComponent<Renderer>();
        MenuScene.Panel(EnumUIType.TextPanel).AddComponent<GraphicRaycaster>();
        UIDepth depth = scene.Get<UIDepth>();
        GameObject bare = new GameObject("NoCanvas");
        // A panel entry with no Canvas, appended as the 22nd, gets one added at order 42.
        depth.panelRTFs = depth.panelRTFs.Append((RectTransform)bare.transform).ToArray();
        scene.Run(MenuScene.AfterAction);

        for (int i = 0; i < 21; i++)
        {
            GameObject p = MenuScene.Panel((EnumUIType)i);
            Assert.True(p.GetComponent<Canvas>().overrideSorting);
            Assert.Equal(2 * i, Order((EnumUIType)i));
            // TextPanel's own raycaster is not doubled.
            Assert.Single(p.transform.GetComponentsInChildren<GraphicRaycaster>(true));
        }
        // 13 = 12 + 1, so TaskPanel sits at order 12 and the inactive effect was still found.
        Assert.Equal(13, r.sortingOrder);
        Assert.True(bare.GetComponent<Canvas>().overrideSorting);
        Assert.Equal(42, bare.GetComponent<Canvas>().sortingOrder);
        Renderer[] roles = MenuScene.Panel(EnumUIType.SelectGunPanel).transform.GetComponentsInChildren<Renderer>(true);
        Assert.Equal(2, roles.Length);
        // The two role models in gun selection get 5, one above its order 4.
        Assert.All(roles, role => Assert.Equal(5, role.sortingOrder));
    }

    [Fact]
    public void LaterRenderersGetTheirPanelsOrder()
    {
        Start();
        RectTransform shop = (RectTransform)MenuScene.Panel(EnumUIType.GoldAndDiamondShopPanel).transform;
        Renderer[] later = { new GameObject("a").AddComponent<Renderer>(), new GameObject("b").AddComponent<Renderer>() };
        scene.Get<UIDepth>().SetChangeRendersDepth(shop, later);
        // 27 puts the currency shop at order 26; a RectTransform that is not a panel throws
        // KeyNotFoundException.
        Assert.All(later, r => Assert.Equal(27, r.sortingOrder));
        Assert.Throws<KeyNotFoundException>(() => scene.Get<UIDepth>().SetChangeRendersDepth(new RectTransform(), later));
    }
}
