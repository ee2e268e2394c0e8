/*
 * Caches UI windows by path, creating each from "UI/<path>" in Resources on first use. New windows
 * go under MainUIManager if it exists, otherwise under GameUIManager, and later opens reuse the
 * cached object. A stack tracks layered windows: ShowUIPushStack pushes, PopUI hides the top and
 * shows the next, and CloseUI shows the top again. Helpers drive the boss health bar, revive
 * screen, countdown and boss tip.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIManagerData : DataInst<UIManagerData>
{
    public Dictionary<string, GameObject> wins = new Dictionary<string, GameObject>();
    /// <summary>
    /// 栈集合
    /// </summary>
    private Stack<GameObject> _StaCurrentUIForms = new Stack<GameObject>();
    public List<GameObject> NoSaveUIList = new List<GameObject>();
    GameObject BossTip;
    GameObject UI_Relife;
    GameObject UI_3To1;
    public GameObject OpenUI(string _path)
    {
        // An unknown path gets a null entry, so the lookup below never throws. A destroyed window
        // compares equal to null and is created again.
        if (!wins.ContainsKey(_path))
        {
            wins.Add(_path, null);
        }
        GameObject win = wins[_path];
        if (win == null)
        {
            GameObject go = Object.Instantiate(Resources.Load("UI/{0}".TTOFormat(_path))) as GameObject;
            if (GameInst<MainUIManager>.GetInst()!=null)
            {
                go.transform.SetParent(GameInst<MainUIManager>.GetInst().transform, false);
            }
            else if(GameInst<GameUIManager>.GetInst()!=null)
                go.transform.SetParent(GameInst<GameUIManager>.GetInst().transform, false);
            win = wins[_path] = go;
        }
        win.SetActive(true);
        return win;
    }

    public void CloseUI(string _path)
    {
        if (!wins.ContainsKey(_path))
        {
            wins.Add(_path, null);
        }
        GameObject win = wins[_path];
        if (win != null)
        {
            win.SetActive(false);
        }
        // Whatever is on top of the stack is made active again, whether or not this window was on
        // it.
        if (_StaCurrentUIForms.Count > 0)
        {
            GameObject goPeek = _StaCurrentUIForms.Peek();
            goPeek.SetActive(true);
        }
    }
    /// <summary>
    /// 压入UI:入栈
    /// </summary>
    /// <param name="_path"></param>
    /// <param name="_save"></param>
    /// <returns></returns>
    public GameObject ShowUIPushStack(string _path, bool _save = true)
    {

        if (!wins.ContainsKey(_path))
        {
            wins.Add(_path, null);
        }
        GameObject win = wins[_path];
        if (win == null)
        {
            GameObject go = Object.Instantiate(Resources.Load("UI/{0}".TTOFormat(_path))) as GameObject;
            if (GameInst<MainUIManager>.GetInst() != null)
            {
                go.transform.SetParent(GameInst<MainUIManager>.GetInst().transform, false);
            }
            else if (GameInst<GameUIManager>.GetInst() != null)
                go.transform.SetParent(GameInst<GameUIManager>.GetInst().transform, false);
            win = wins[_path] = go;
        }

        // A window already on the stack is shown without being pushed again or moved, so it
        // appears on the stack at most once.
        if (_StaCurrentUIForms.Contains(win))
        {
            win.SetActive(true);
        }
        else
        {
            win.SetActive(true);
            _StaCurrentUIForms.Push(win);
        }

        // OnInit runs on every show, whether the window was pushed or not.
        var t = win.GetComponent<StackUIBase>();
        if (t != null)
            t.OnInit();

        return win;
    }

    public void PopUI(string _name = "", bool closeSelf = false)
    {
        // With two or more windows, the top is hidden and the one below is shown. With one, it is
        // hidden and the stack ends empty. With none, nothing happens.
        if (_StaCurrentUIForms.Count >= 2)
        {
           
            GameObject goPop = _StaCurrentUIForms.Pop();
            goPop.SetActive(false);
            GameObject goPeek = _StaCurrentUIForms.Peek();
     
            goPeek.SetActive(true);
        }
        else if (_StaCurrentUIForms.Count == 1)
        {
           
            GameObject goPop = _StaCurrentUIForms.Pop();
            goPop.SetActive(false);
        }
    }
    public bool IsOpen(string _path)
    {
        // Unknown or never-created windows count as closed.
        if (wins.ContainsKey(_path) && wins[_path] != null)
        {
            return wins[_path].activeSelf;
        }
        return false;
    }
    public void SetOpenOrFalse(string _path, bool _open)
    {
        // Only windows already created are changed; unknown paths are ignored.
        if (wins.ContainsKey(_path))
        {
            if (wins[_path] != null)
            {
                wins[_path].SetActive(_open);
            }
        }
        else
        {
        }
    }

    public GameObject GetOpenWin(string _path)
    {
        if (wins.ContainsKey(_path) && wins[_path] != null)
        {
            return wins[_path];
        }
        return null;
    }

    public void ShowBossBlood(float _value, string _name, bool _showBlue = false)
    {

        GameObject go = OpenUI("BossBlood");
        BossBlood bb = go.GetComponent<BossBlood>();


        // Blue swaps the slider's fill to the blue image and shows it; red hides the blue image
        // and uses the red fill.
        if (_showBlue)
        {
            if (bb.bossSlider.fillRect != bb.s_blue)
            {
                bb.bossSlider.fillRect = bb.s_blue;
                bb.s_blue.gameObject.SetActive(true);
            }

        }
        else
        {
            bb.s_blue.gameObject.SetActive(false);

            if (bb.bossSlider.fillRect != bb.s_red)
            {
                bb.bossSlider.fillRect = bb.s_red;
            }

        }

        bb.bossSlider.value = _value;
        if (string.IsNullOrEmpty(_name))
        {
            _name = "星球魔魂";
        }

        bb.nameText.text = _name;
        // A value of exactly 1 hides the bar; any other value shows it.
        if (_value == 1)
        {

            go.SetActive(false);
        }
        else
            go.SetActive(true);
    }

    public void InitBossBlood()
    {
        // The cached entry then compares equal to null, so the next OpenUI("BossBlood") builds a
        // new bar.
        Object.Destroy(GetOpenWin("BossBlood"));
    }

    public void ShowRelife(bool _show = true)
    {
        // The game is paused first, so the mode before pausing is saved before the revive screen
        // is pushed.
        DataInst<GameManagerData>.Inst.GamePause();
        GameObject _go = ShowUIPushStack("Relife");
        _go.GetComponent<OVER>().InitData();

    }

    public void Show3To1()
    {
        // Creates the countdown only if none exists or it was destroyed; it needs a GameUIManager
        // to parent to.
        UI_3To1.IsNull(null, () =>
        {
            UI_3To1 = Object.Instantiate(Resources.Load("UI/321")) as GameObject;
            UI_3To1.transform.SetParent(GameInst<GameUIManager>.GetInst().transform, false);
        }
        );
        UI_3To1.SetActive(true);

    }

    public void ShowBossTip(GameObject _go, string _name)
    {
        if (this.BossTip != null)
        {
            this.BossTip.SetActive(true);
        }
        else
        {
            this.BossTip = Object.Instantiate(Resources.Load<GameObject>("UI/BossTip"));
            if (GameInst<GameUIManager>.GetInst() != null)
            {
                this.BossTip.transform.SetParent(GameInst<GameUIManager>.GetInst().transform, false);
            }
        }

        // The boss bar is cleared when the tip appears. After 2.5 s the tip hides, and the bar is
        // cleared again if the boss object _go is inactive by then. Without a GameManager, the tip
        // stays visible.
        InitBossBlood();
        if (GameInst<GameManager>.GetInst() != null)
        {
            GameInst<GameManager>.GetInst().DelayAction(() =>
            {

                if (this.BossTip != null)
                {
                    this.BossTip.SetActive(false);

                    if (!_go.activeSelf)
                    {
                        InitBossBlood();
                    }
                }
            }, 2.5f);

        }
    }
}
