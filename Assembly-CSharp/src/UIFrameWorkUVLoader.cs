/*
 * Fills a caller-supplied list with a fixed set of named rectangles and hands the same list back.
 * Each rectangle is a Unity Rect given as x, y, width and height. The single static method first
 * empties the list, then appends one newly constructed TextureUVMapItem per name in the order
 * written. After a call the list holds exactly these entries, whatever it held before. Every entry
 * is flagged as a theme item, and nothing is kept between calls, so calling it twice on the same
 * list gives the same contents.
 */
using System.Collections.Generic;
using UnityEngine;
using LandeRa.Unity.UIFramework.Core.Interfaces;
using LandeRa.Unity.UIFramework.UI;

/// <summary>
/// The class has no fields, so the result depends only on the literals below and on the list passed
/// in.
/// </summary>
public static class UIFrameWorkUVLoader
{
    /// <summary>
    /// The return value is the argument itself, not a copy, so a caller may write list =
    /// LoadUVMap(list) or ignore the return, and any other reference to that list sees the new
    /// contents. A null argument fails at Clear with a NullReferenceException before anything is
    /// added.
    /// </summary>
    public static List<ITextureUVMapItem> LoadUVMap(List<ITextureUVMapItem> list)
    {
        // Clearing first makes repeated calls give the same result. Without it, a second call on
        // the same list would append another 109 entries and leave each name in the list twice.
        // The removed items are only dropped from the list.
        list.Clear();
        
        // Rect's constructor order is x, y, width, height, so the far edges are x + width and y +
        // height. For example, About-BG covers x 0.2304688 to 0.494629 and y 0.1757813 to
        // 0.2487794. Across every entry below, all origins and far edges lie between 0 and 1. The
        // largest right edge is 0.9990234 (the Icon column) and the largest top is 0.7260742
        // (ProductFill-Toolbar-Btn_Active).
        list.Add(new TextureUVMapItem {TextureName = "About-BG", IsThemeItem = true, TextureRect = new Rect(0.2304688f, 0.1757813f, 0.2641602f, 0.07299805f)});
        // The AddNewArea pair shares one size, 0.01953125 by 0.009765625. Active sits at x
        // 0.3779297 and Normal at 0.3984375, which is 0.0205078 apart, leaving 0.0009766 between
        // them. Most _Active/_Normal pairs in this list keep matching width and height, so
        // switching state moves only the origin.
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-AddNewArea_Active", IsThemeItem = true, TextureRect = new Rect(0.3779297f, 0.3688965f, 0.01953125f, 0.009765625f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-AddNewArea_Normal", IsThemeItem = true, TextureRect = new Rect(0.3984375f, 0.3688965f, 0.01953125f, 0.009765625f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-AddNewPoint_Active", IsThemeItem = true, TextureRect = new Rect(0.9794922f, 0.234375f, 0.01953125f, 0.009765625f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-AddNewPoint_Normal", IsThemeItem = true, TextureRect = new Rect(0.7905273f, 0.3356934f, 0.01953125f, 0.009765625f)});
        // BottomBar-BG and Navigation-BG have the identical size 0.5 by 0.01660156 and both start
        // at x 0. They sit at y 0.4018555 and 0.4189453, which differ by 0.0170898, so 0.0004882
        // separates the top of this strip from the next.
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-BG", IsThemeItem = true, TextureRect = new Rect(0f, 0.4018555f, 0.5f, 0.01660156f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-ClearAll-Icon_Active", IsThemeItem = true, TextureRect = new Rect(0.7905273f, 0.3459473f, 0.01953125f, 0.009765625f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-ClearAll-Icon_Normal", IsThemeItem = true, TextureRect = new Rect(0.7905273f, 0.3562012f, 0.01953125f, 0.009765625f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Divider", IsThemeItem = true, TextureRect = new Rect(0.8212891f, 0.1027832f, 0.0009765625f, 0.02099609f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Outline-BG", IsThemeItem = true, TextureRect = new Rect(0.4746094f, 0.380127f, 0.5f, 0.01757813f)});
        // This pair does not share a size. Active is 0.1357422 by 0.02050781 and Normal is
        // 0.02441406 by 0.01220703, so the two states cover different amounts of the texture.
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Outline-Cell-BG_Active", IsThemeItem = true, TextureRect = new Rect(0.8125f, 0.4360352f, 0.1357422f, 0.02050781f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Outline-Cell-BG_Normal", IsThemeItem = true, TextureRect = new Rect(0.9516602f, 0.2492676f, 0.02441406f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Redo-Icon_Active", IsThemeItem = true, TextureRect = new Rect(0.7905273f, 0.3664551f, 0.01953125f, 0.009765625f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Redo-Icon_Normal", IsThemeItem = true, TextureRect = new Rect(0.9755859f, 0.380127f, 0.01953125f, 0.009765625f)});
        // The three Rounded-Btn states share y 0.4555664 and size 0.1464844 by 0.01953125. Their x
        // values are 0.3115234, 0.4589844 and 0.6064453, stepping by 0.147461, which is the width
        // plus 0.0009766.
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Rounded-Btn_Active", IsThemeItem = true, TextureRect = new Rect(0.6064453f, 0.4555664f, 0.1464844f, 0.01953125f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Rounded-Btn_Disabled", IsThemeItem = true, TextureRect = new Rect(0.4589844f, 0.4555664f, 0.1464844f, 0.01953125f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Rounded-Btn_Normal", IsThemeItem = true, TextureRect = new Rect(0.3115234f, 0.4555664f, 0.1464844f, 0.01953125f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Rounded-Carrot_Active", IsThemeItem = true, TextureRect = new Rect(0.4956055f, 0.3479004f, 0.1464844f, 0.01953125f)});
        list.Add(new TextureUVMapItem {TextureName = "BottomBar-Rounded-Carrot_Normal", IsThemeItem = true, TextureRect = new Rect(0.2304688f, 0.3474121f, 0.1464844f, 0.01953125f)});
        list.Add(new TextureUVMapItem {TextureName = "Camera1a-Spinner", IsThemeItem = true, TextureRect = new Rect(0.8149414f, 0.2619629f, 0.1396484f, 0.06982422f)});
        list.Add(new TextureUVMapItem {TextureName = "ChooseDialog-BG", IsThemeItem = true, TextureRect = new Rect(0.6674805f, 0.3356934f, 0.1220703f, 0.04174805f)});
        list.Add(new TextureUVMapItem {TextureName = "ChooseDialog-Line", IsThemeItem = true, TextureRect = new Rect(0.6083984f, 0.1367188f, 0.001464844f, 0.01586914f)});
        list.Add(new TextureUVMapItem {TextureName = "ChooseDialog-UpArrow", IsThemeItem = true, TextureRect = new Rect(0.9555664f, 0.291748f, 0.02734375f, 0.01367188f)});
        // Black, Charcol, LightGray and Transparent each use 0.02441406 by 0.01220703. DarkGrey
        // (0.09765625 by 0.04882813), PalePurple (0.1464844 by 0.07324219) and White (0.1464844 by
        // 0.01220703) use larger rectangles, so the COLOR entries do not share one size.
        list.Add(new TextureUVMapItem {TextureName = "COLOR-Black_Normal", IsThemeItem = true, TextureRect = new Rect(0.934082f, 0.4018555f, 0.02441406f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "COLOR-Charcol_Normal", IsThemeItem = true, TextureRect = new Rect(0.9594727f, 0.4018555f, 0.02441406f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "COLOR-DarkGrey_Normal", IsThemeItem = true, TextureRect = new Rect(0.1142578f, 0.4360352f, 0.09765625f, 0.04882813f)});
        list.Add(new TextureUVMapItem {TextureName = "COLOR-LightGray_Normal", IsThemeItem = true, TextureRect = new Rect(0.5009766f, 0.4189453f, 0.02441406f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "COLOR-PalePurple_Normal", IsThemeItem = true, TextureRect = new Rect(0.6674805f, 0.2619629f, 0.1464844f, 0.07324219f)});
        list.Add(new TextureUVMapItem {TextureName = "COLOR-Transparent_Normal", IsThemeItem = true, TextureRect = new Rect(0.5517578f, 0.4189453f, 0.02441406f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "COLOR-White_Normal", IsThemeItem = true, TextureRect = new Rect(0.2304688f, 0.3674316f, 0.1464844f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "Dialog_Normal", IsThemeItem = true, TextureRect = new Rect(0.2304688f, 0.2492676f, 0.1953125f, 0.09765625f)});
        list.Add(new TextureUVMapItem {TextureName = "Hint-BG", IsThemeItem = true, TextureRect = new Rect(0.3183594f, 0f, 0.2983398f, 0.1362305f)});
        // The eight Icon entries from Perspective to Share form one column at x 0.9863281, each
        // 0.01269531 by 0.006835938. Their y starts at 0.1757813 and rises by 0.0073242 per entry,
        // so neighbours are 0.0004883 apart and the last ends at 0.2338867.
        list.Add(new TextureUVMapItem {TextureName = "Icon-Perspective_Active", IsThemeItem = true, TextureRect = new Rect(0.9863281f, 0.1757813f, 0.01269531f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "Icon-Perspective_Normal", IsThemeItem = true, TextureRect = new Rect(0.9863281f, 0.1831055f, 0.01269531f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "Icon-Rotate_Active", IsThemeItem = true, TextureRect = new Rect(0.9863281f, 0.1904297f, 0.01269531f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "Icon-Rotate_Normal", IsThemeItem = true, TextureRect = new Rect(0.9863281f, 0.1977539f, 0.01269531f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "Icon-Save_Active", IsThemeItem = true, TextureRect = new Rect(0.9863281f, 0.2050781f, 0.01269531f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "Icon-Save_Normal", IsThemeItem = true, TextureRect = new Rect(0.9863281f, 0.2124023f, 0.01269531f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "Icon-Share_Active", IsThemeItem = true, TextureRect = new Rect(0.9863281f, 0.2197266f, 0.01269531f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "Icon-Share_Normal", IsThemeItem = true, TextureRect = new Rect(0.9863281f, 0.2270508f, 0.01269531f, 0.006835938f)});
        // The Zoom pair keeps the Icon size and the 0.0073242 step but sits at x 0.9833984 and y
        // 0.2619629 and 0.2692871, apart from the other icons.
        list.Add(new TextureUVMapItem {TextureName = "Icon-Zoom_Active", IsThemeItem = true, TextureRect = new Rect(0.9833984f, 0.2619629f, 0.01269531f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "Icon-Zoom_Normal", IsThemeItem = true, TextureRect = new Rect(0.9833984f, 0.2692871f, 0.01269531f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "MainMenu_Active", IsThemeItem = true, TextureRect = new Rect(0.5585938f, 0.1367188f, 0.04882813f, 0.02441406f)});
        list.Add(new TextureUVMapItem {TextureName = "MainMenu_Normal", IsThemeItem = true, TextureRect = new Rect(0.4267578f, 0.3547363f, 0.04882813f, 0.02441406f)});
        list.Add(new TextureUVMapItem {TextureName = "Menu-BG", IsThemeItem = true, TextureRect = new Rect(0.3183594f, 0.1367188f, 0.2392578f, 0.03222656f)});
        // Menu-Dividers is 0.2294922 by 0.2038574, one of the largest rectangles here. It spans y
        // 0.1757813 to 0.3796387 from x 0, just below Splash-Header, which starts at y 0.380127.
        list.Add(new TextureUVMapItem {TextureName = "Menu-Dividers", IsThemeItem = true, TextureRect = new Rect(0f, 0.1757813f, 0.2294922f, 0.2038574f)});
        list.Add(new TextureUVMapItem {TextureName = "Menu-Icon-Blog", IsThemeItem = true, TextureRect = new Rect(0.9555664f, 0.2768555f, 0.02685547f, 0.0144043f)});
        list.Add(new TextureUVMapItem {TextureName = "Menu-Icon-Camera", IsThemeItem = true, TextureRect = new Rect(0.9555664f, 0.2619629f, 0.02685547f, 0.0144043f)});
        list.Add(new TextureUVMapItem {TextureName = "Menu-Icon-Help", IsThemeItem = true, TextureRect = new Rect(0.9516602f, 0.234375f, 0.02685547f, 0.0144043f)});
        // Four Menu-Icon entries share x 0.6376953 and size 0.02685547 by 0.0144043, stacked by
        // 0.0148926 per step. In order of y they are Info 0.2817383, Locator 0.2966309, Settings
        // 0.3115234 and HomeShopping 0.326416. That differs from their order in this list, so list
        // position says nothing about placement.
        list.Add(new TextureUVMapItem {TextureName = "Menu-Icon-HomeShopping", IsThemeItem = true, TextureRect = new Rect(0.6376953f, 0.326416f, 0.02685547f, 0.0144043f)});
        list.Add(new TextureUVMapItem {TextureName = "Menu-Icon-Info", IsThemeItem = true, TextureRect = new Rect(0.6376953f, 0.2817383f, 0.02685547f, 0.0144043f)});
        list.Add(new TextureUVMapItem {TextureName = "Menu-Icon-Locator", IsThemeItem = true, TextureRect = new Rect(0.6376953f, 0.2966309f, 0.02685547f, 0.0144043f)});
        list.Add(new TextureUVMapItem {TextureName = "Menu-Icon-Settings", IsThemeItem = true, TextureRect = new Rect(0.6376953f, 0.3115234f, 0.02685547f, 0.0144043f)});
        list.Add(new TextureUVMapItem {TextureName = "Menu-Overlay", IsThemeItem = true, TextureRect = new Rect(0.6176758f, 0f, 0.2075195f, 0.1022949f)});
        list.Add(new TextureUVMapItem {TextureName = "Menu-Title-Divider", IsThemeItem = true, TextureRect = new Rect(0.6176758f, 0.1721191f, 0.2045898f, 0.0009765625f)});
        list.Add(new TextureUVMapItem {TextureName = "MoviePlayer-BG", IsThemeItem = true, TextureRect = new Rect(0.2128906f, 0.4360352f, 0.09765625f, 0.04882813f)});
        list.Add(new TextureUVMapItem {TextureName = "Navigation-Back-Icon", IsThemeItem = true, TextureRect = new Rect(0.4765625f, 0.3547363f, 0.01806641f, 0.01953125f)});
        list.Add(new TextureUVMapItem {TextureName = "Navigation-BG", IsThemeItem = true, TextureRect = new Rect(0f, 0.4189453f, 0.5f, 0.01660156f)});
        list.Add(new TextureUVMapItem {TextureName = "Navigation-Instruction-Icon-Pencil", IsThemeItem = true, TextureRect = new Rect(0.4086914f, 0.3474121f, 0.01611328f, 0.008056641f)});
        list.Add(new TextureUVMapItem {TextureName = "Navigation-Instructions", IsThemeItem = true, TextureRect = new Rect(0.05761719f, 0.4946289f, 0.1142578f, 0.01953125f)});
        list.Add(new TextureUVMapItem {TextureName = "Navigation-Menu-Icon", IsThemeItem = true, TextureRect = new Rect(0.6430664f, 0.3479004f, 0.01806641f, 0.01953125f)});
        list.Add(new TextureUVMapItem {TextureName = "Navigation-Menu-RR", IsThemeItem = true, TextureRect = new Rect(0.6376953f, 0.2617188f, 0.02441406f, 0.01953125f)});
        // The three Outline-Hint entries share 0.1411133 by 0.08569336. Hints 2 and 3 share y
        // 0.1757813 at x 0.6674805 and 0.8095703, which is 0.1420898 apart. The ProductFill-Hint
        // entries further down share their own size, 0.1708984 by 0.08544922.
        list.Add(new TextureUVMapItem {TextureName = "Outline-Hint-1", IsThemeItem = true, TextureRect = new Rect(0.4956055f, 0.2617188f, 0.1411133f, 0.08569336f)});
        list.Add(new TextureUVMapItem {TextureName = "Outline-Hint-2", IsThemeItem = true, TextureRect = new Rect(0.6674805f, 0.1757813f, 0.1411133f, 0.08569336f)});
        list.Add(new TextureUVMapItem {TextureName = "Outline-Hint-3", IsThemeItem = true, TextureRect = new Rect(0.8095703f, 0.1757813f, 0.1411133f, 0.08569336f)});
        list.Add(new TextureUVMapItem {TextureName = "Outline-Line-BG", IsThemeItem = true, TextureRect = new Rect(0.5263672f, 0.4189453f, 0.02441406f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "Outline-Selected-Area-BG", IsThemeItem = true, TextureRect = new Rect(0.8457031f, 0.4018555f, 0.06201172f, 0.01538086f)});
        list.Add(new TextureUVMapItem {TextureName = "Perspective-Tool-BG", IsThemeItem = true, TextureRect = new Rect(0.9516602f, 0.1757813f, 0.03369141f, 0.05810547f)});
        list.Add(new TextureUVMapItem {TextureName = "Perspective-Tool-Track", IsThemeItem = true, TextureRect = new Rect(0.484375f, 0.2492676f, 0.006835938f, 0.05200195f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Hint-1", IsThemeItem = true, TextureRect = new Rect(0.8261719f, 0f, 0.1708984f, 0.08544922f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Hint-2", IsThemeItem = true, TextureRect = new Rect(0.8261719f, 0.0859375f, 0.1708984f, 0.08544922f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Hint-3", IsThemeItem = true, TextureRect = new Rect(0.4956055f, 0.1757813f, 0.1708984f, 0.08544922f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Hint-Perspective-Icon", IsThemeItem = true, TextureRect = new Rect(0.9086914f, 0.4018555f, 0.02441406f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Hint-Rotate-Icon", IsThemeItem = true, TextureRect = new Rect(0.9555664f, 0.3186035f, 0.02441406f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Hint-Zoom-Icon", IsThemeItem = true, TextureRect = new Rect(0.9555664f, 0.3059082f, 0.02441406f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-ProductTexture_Active", IsThemeItem = true, TextureRect = new Rect(0.1728516f, 0.4946289f, 0.1083984f, 0.01953125f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-ProductTexture_Normal", IsThemeItem = true, TextureRect = new Rect(0.8867188f, 0.4570313f, 0.1083984f, 0.01953125f)});
        // This entry stacks with ProductFill-Toolbar-Dividers in the column at x 0, width
        // 0.05664063. Dividers runs from y 0.4946289 to 0.5996094, this one from 0.6000977 to
        // 0.7050782, and Btn_Active starts at 0.7055664, so 0.0004883 separates each pair.
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Toolbar-BG", IsThemeItem = true, TextureRect = new Rect(0f, 0.6000977f, 0.05664063f, 0.1049805f)});
        // This name is stored all in lower case, unlike its neighbours. Its size matches
        // ProductFill-Toolbar-BG, 0.05664063 by 0.1049805, at a different origin.
        list.Add(new TextureUVMapItem {TextureName = "productfill-toolbar-bg-border", IsThemeItem = true, TextureRect = new Rect(0.4267578f, 0.2492676f, 0.05664063f, 0.1049805f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Toolbar-Btn-Rounded_Active", IsThemeItem = true, TextureRect = new Rect(0.9379883f, 0.3322754f, 0.05371094f, 0.02172852f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Toolbar-Btn-Rounded_Normal", IsThemeItem = true, TextureRect = new Rect(0.9379883f, 0.3544922f, 0.05371094f, 0.02172852f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Toolbar-Btn_Active", IsThemeItem = true, TextureRect = new Rect(0f, 0.7055664f, 0.05371094f, 0.02050781f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Toolbar-Btn_Normal", IsThemeItem = true, TextureRect = new Rect(0.7539063f, 0.4555664f, 0.05371094f, 0.02050781f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Toolbar-Dividers", IsThemeItem = true, TextureRect = new Rect(0f, 0.4946289f, 0.05664063f, 0.1049805f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Toolbar-Header_Active", IsThemeItem = true, TextureRect = new Rect(0.5585938f, 0.1616211f, 0.05664063f, 0.008789063f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Toolbar-Header_Normal", IsThemeItem = true, TextureRect = new Rect(0.7568359f, 0.4086914f, 0.05664063f, 0.008789063f)});
        // Types-BG and Types-Dividers share x 0.3115234 and size 0.5 by 0.009277344, reaching x
        // 0.8115234. They sit at y 0.4360352 and 0.4458008, 0.0097656 apart, which is just above
        // their height.
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Types-BG", IsThemeItem = true, TextureRect = new Rect(0.3115234f, 0.4360352f, 0.5f, 0.009277344f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Types-Button_Active", IsThemeItem = true, TextureRect = new Rect(0.5009766f, 0.4018555f, 0.1010742f, 0.01098633f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Types-Button_Normal", IsThemeItem = true, TextureRect = new Rect(0.4956055f, 0.3679199f, 0.1010742f, 0.01098633f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Types-Dividers", IsThemeItem = true, TextureRect = new Rect(0.3115234f, 0.4458008f, 0.5f, 0.009277344f)});
        // ScrollTrack and Selected share x 0.3183594 and height 0.001464844. Selected is narrower,
        // 0.1088867 against 0.1464844, and sits at y 0.1713867, one track height plus 0.0004882
        // above the track's 0.1694336.
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Types-ScrollTrack", IsThemeItem = true, TextureRect = new Rect(0.3183594f, 0.1694336f, 0.1464844f, 0.001464844f)});
        list.Add(new TextureUVMapItem {TextureName = "ProductFill-Types-Selected", IsThemeItem = true, TextureRect = new Rect(0.3183594f, 0.1713867f, 0.1088867f, 0.001464844f)});
        list.Add(new TextureUVMapItem {TextureName = "Rotation-Tool-BG", IsThemeItem = true, TextureRect = new Rect(0f, 0.4360352f, 0.1132813f, 0.05810547f)});
        list.Add(new TextureUVMapItem {TextureName = "Rotation-Tool-Center", IsThemeItem = true, TextureRect = new Rect(0.4282227f, 0.1713867f, 0.004394531f, 0.002441406f)});
        list.Add(new TextureUVMapItem {TextureName = "Rotation-Tool-Thumb", IsThemeItem = true, TextureRect = new Rect(0.9770508f, 0.2492676f, 0.02148438f, 0.01098633f)});
        list.Add(new TextureUVMapItem {TextureName = "Rotation-Tool-Track", IsThemeItem = true, TextureRect = new Rect(0.8125f, 0.4570313f, 0.07324219f, 0.03662109f)});
        list.Add(new TextureUVMapItem {TextureName = "Saved-Dialog-2-BackBtn", IsThemeItem = true, TextureRect = new Rect(0.4086914f, 0.355957f, 0.01416016f, 0.006835938f)});
        list.Add(new TextureUVMapItem {TextureName = "Saved-Dialog-2-BG", IsThemeItem = true, TextureRect = new Rect(0.6176758f, 0.1027832f, 0.2026367f, 0.06884766f)});
        list.Add(new TextureUVMapItem {TextureName = "Saved-Dialog-2-Button", IsThemeItem = true, TextureRect = new Rect(0.6030273f, 0.4018555f, 0.08398438f, 0.01220703f)});
        list.Add(new TextureUVMapItem {TextureName = "SaveDialog-BG", IsThemeItem = true, TextureRect = new Rect(0.8149414f, 0.3322754f, 0.1220703f, 0.04174805f)});
        // At 0.0007324219, this is the smallest height in the list. Its x 0.4746094 and width 0.5
        // match BottomBar-Outline-BG, and it ends at 0.3989258, just below that entry's y of
        // 0.380127 plus its height.
        list.Add(new TextureUVMapItem {TextureName = "Settings-Divider", IsThemeItem = true, TextureRect = new Rect(0.4746094f, 0.3981934f, 0.5f, 0.0007324219f)});
        list.Add(new TextureUVMapItem {TextureName = "Settings-Toggle_Active", IsThemeItem = true, TextureRect = new Rect(0.6879883f, 0.4086914f, 0.06787109f, 0.008300781f)});
        list.Add(new TextureUVMapItem {TextureName = "Settings-Toggle_Normal", IsThemeItem = true, TextureRect = new Rect(0.5976563f, 0.3679199f, 0.06787109f, 0.008300781f)});
        // Splash-BG starts at the origin and ends at x 0.3173828. Hint-BG begins at 0.3183594, so
        // these two are separated by 0.0009766 along the bottom row.
        list.Add(new TextureUVMapItem {TextureName = "Splash-BG", IsThemeItem = true, TextureRect = new Rect(0f, 0f, 0.3173828f, 0.175293f)});
        list.Add(new TextureUVMapItem {TextureName = "Splash-Finger", IsThemeItem = true, TextureRect = new Rect(0.3779297f, 0.3474121f, 0.02978516f, 0.02099609f)});
        list.Add(new TextureUVMapItem {TextureName = "Splash-Header", IsThemeItem = true, TextureRect = new Rect(0f, 0.380127f, 0.4736328f, 0.02124023f)});
        // This entry follows Splash-Header rather than preceding it, so the list is not strictly
        // in name order. Code that reads entries by index gets them in the exact order of these
        // Add calls.
        list.Add(new TextureUVMapItem {TextureName = "Splash-BelveRo", IsThemeItem = true, TextureRect = new Rect(0.6879883f, 0.4018555f, 0.1567383f, 0.006347656f)});
        // The Waypoint pair shares size 0.008789063 by 0.004394531 on the row at y 0.1694336,
        // which it also shares with Types-ScrollTrack. Active starts at x 0.4658203 and Normal at
        // 0.4755859, 0.0097656 apart.
        list.Add(new TextureUVMapItem {TextureName = "Waypoint-BG_Active", IsThemeItem = true, TextureRect = new Rect(0.4658203f, 0.1694336f, 0.008789063f, 0.004394531f)});
        list.Add(new TextureUVMapItem {TextureName = "Waypoint-BG_Normal", IsThemeItem = true, TextureRect = new Rect(0.4755859f, 0.1694336f, 0.008789063f, 0.004394531f)});

        // The same instance passed in is returned, now holding exactly 109 items.
        return list;
    }
}
