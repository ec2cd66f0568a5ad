/*
 * Builds explicit controller and keyboard navigation for Selectables. NavigationSetting copies
 * four given neighbours. AutoSettingNavigate treats a list of rows as a grid: it removes empty
 * rows from the caller's list, selects the first item, and links each item up, down, left and
 * right. Edge items wrap to the opposite end when the loop flags are set, and the edge selectables
 * in NavigateSetParam override that wrap.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Dranonor.Extensions.UnityEngine.UI
{
    public static class SelectableExtension
    {
        /// <summary>
        /// Any field left null leaves that direction without a target, since the fields are copied
        /// exactly as given.
        /// </summary>
        public class SelectNavigationParam
        {
            public Selectable UpObject;
            public Selectable DownObject;
            public Selectable LeftObject;
            public Selectable RightObject;
        }

        public class NavigateSetParam
        {
            public Selectable TopSelectable;
            public Selectable BtmSelectable;
            public Selectable LeftSelectable;
            public Selectable RightSelectable;
            /// <summary>
            /// When this is true, a row's first and last items link to the opposite end of the same
            /// row.
            /// </summary>
            public bool SideLoop = true;
            public bool VerticalLoop = true;
        }

        /**
         * UIの操作対象を設定する
         * 未設定だと移動しづらい上、見た目に影響するときもある
         * _paramで設定する
         */
        public static void NavigationSetting(this Selectable selectable, SelectNavigationParam navigationParam)
        {
            // Explicit mode makes Unity follow only these four targets instead of searching for
            // neighbours automatically.
            Navigation n = new Navigation {mode = Navigation.Mode.Explicit};
            n.selectOnUp    = navigationParam.UpObject;
            n.selectOnDown  = navigationParam.DownObject;
            n.selectOnLeft  = navigationParam.LeftObject;
            n.selectOnRight = navigationParam.RightObject;
            selectable.navigation = n;
        }

        /**
         * selectableで操作できる様に自動で前後左右を設定する
         * selectedObjectは操作対象を指定する
         * selの縦と横が対応しているようにすると良い
         *
         * 以下は配列の場合
         * 配列は次の様な構造になっている
         * [0]:
         *  [0]:SelectedObject.0.0
         *  [1]:SelectedObject.0.1
         * [1]:
         *  [0]:SelectedObject.1.0
         *  [1]:SelectedObject.1.1
         */
        public static void AutoSettingNavigate<T>(this List<List<T>> selList, NavigateSetParam navigateSetParam = null)
            where T : Selectable
        {
            //param
            if (navigateSetParam == null) navigateSetParam = new NavigateSetParam();

            //sel中の空を削除する
            for (int i = 0; i < selList.Count; i++)
            {
                // This changes the caller's list in place. Decrementing i after RemoveAt rechecks
                // the row that moved into that index, so for example [[], [], [A]] becomes [[A]].
                if (selList[i].Count == 0)
                {
                    selList.RemoveAt(i);
                    i -= 1;
                }
            }

            //自動設定
            for (int i = 0; i < selList.Count; i++)
            {
                //indexが0の項目をセットする
                for (int j = 0; j < selList[i].Count; j++)
                {
                    //初回起動時にselect状態にしておく
                    if (i == 0 && j == 0) selList[i][j].Select();

                    // Each item gets a fresh Explicit navigation; any direction left unset stays
                    // null and has no target.
                    Navigation n = new Navigation {mode = Navigation.Mode.Explicit};

                    //上方移動
                    if (i == 0)
                    {
                        int index = j;
                        if (j > selList[selList.Count - 1].Count - 1) index = selList[selList.Count - 1].Count - 1;
                        // With a single row, the first and last row are the same, so VerticalLoop
                        // links up and down to the item itself.
                        if (navigateSetParam.VerticalLoop) n.selectOnUp = selList[selList.Count - 1][index];
                        // The edge selectable is assigned after the wrap, so it wins whenever it
                        // is set, even when VerticalLoop is off.
                        if (navigateSetParam.TopSelectable != null) n.selectOnUp = navigateSetParam.TopSelectable;
                    }
                    else
                    {
                        int index = j;
                        // Rows may differ in length, so the column is clamped to the neighbouring
                        // row's last item. For example, in rows [[D], [A,B,C]], moving up from C
                        // leads to D.
                        if (j > selList[i - 1].Count - 1) index = selList[i - 1].Count - 1;
                        n.selectOnUp = selList[i - 1][index];
                    }

                    //下方移動
                    if (i == selList.Count - 1)
                    {
                        int index = j;
                        if (j > selList[0].Count - 1) index = selList[0].Count - 1;
                        if (navigateSetParam.VerticalLoop) n.selectOnDown = selList[0][index];
                        if (navigateSetParam.BtmSelectable != null) n.selectOnDown = navigateSetParam.BtmSelectable;
                    }
                    else
                    {
                        int index = j;
                        if (j > selList[i + 1].Count - 1) index = selList[i + 1].Count - 1;
                        n.selectOnDown = selList[i + 1][index];
                    }

                    
                    //項目数が1以上
                    if (j == 0)
                    {
                        //左方移動
                        if (navigateSetParam.SideLoop) n.selectOnLeft = selList[i][selList[i].Count - 1];
                        // In a one-item row, SideLoop points left to the item itself, and right
                        // gets only RightSelectable, because there is no next item.
                        if (navigateSetParam.LeftSelectable != null) n.selectOnLeft = navigateSetParam.LeftSelectable;
                        //右方移動
                        if (selList[i].Count > 1) n.selectOnRight = selList[i][j + 1];
                        else if (navigateSetParam.RightSelectable != null) n.selectOnRight = navigateSetParam.RightSelectable;
                    }
                    else if (j == selList[i].Count - 1)
                    {
                        //右方移動
                        if (navigateSetParam.SideLoop) n.selectOnRight = selList[i][0];
                        // Assigned after the wrap, so a set RightSelectable replaces the link back
                        // to the row's first item.
                        if (navigateSetParam.RightSelectable != null) n.selectOnRight = navigateSetParam.RightSelectable;
                        //左方移動
                        n.selectOnLeft = selList[i][j - 1];
                    }
                    else
                    {
                        //左方移動
                        n.selectOnLeft = selList[i][j - 1];
                        //右方モード
                        n.selectOnRight = selList[i][j + 1];
                    }

                    // navigation is a struct property, so the finished value has to be assigned as
                    // a whole.
                    selList[i][j].navigation = n;
                }
            }
        }
        
    }

}
