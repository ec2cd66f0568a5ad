/*
 * Keeps UI focus from being lost: it records the last selected object each frame and reselects it
 * whenever the EventSystem reports no selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class N_UIReselecter : MonoBehaviour
{
    private GameObject previousSelection = null;

    void Update()
    {
        // Does nothing while there is no active, enabled EventSystem.
        if (EventSystem.current == null) return;
        if (!EventSystem.current.enabled) return;
        GameObject selection = EventSystem.current.currentSelectedGameObject;
        if (selection != null)
        {
            //選択しているオブジェクトがあればそのオブジェクトを記録
            previousSelection = selection;
        }
        else
        {
            //選択しているオブジェクトがなかった場合
            if (previousSelection != null)
            {
                //どちらかをクリックしたときなど　動作した際に選択しているオブジェクトが
                //記録されていたらそのオブジェクトを再選択する
                EventSystem.current.SetSelectedGameObject(previousSelection);
            }
        }
    }
}
