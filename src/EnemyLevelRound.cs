/*
 * Starts a level's enemy spawn groups and reports when its enemies are gone. Each EBR entry hands
 * its delay and a back-reference to every EnemyBornRound it holds before starting it. Setting
 * enemyCount to zero or below asks the GameManager for the next round or for a loop round.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyLevelRound : MonoBehaviour {
    //传入开始计时
    public bool IsFinityWarMedium;
    //循环波次
    public bool isLoop = false;
    private int _mEnemyCount;
    public int enemyCount {
        get {
            return _mEnemyCount;
        }
        set {
            _mEnemyCount = value;
            // This runs on every set at or below zero, so two such assignments make two calls.
            if (_mEnemyCount <= 0 && GameInst<GameManager>.GetInst() != null) {
                if (!isLoop) {
                    GameInst<GameManager>.GetInst().SetRound();
                } else {
                    GameInst<GameManager>.GetInst().SetLoopRound();
                }
            }
        }
    }
    public List<EBR> ebrs;
    [System.Serializable]
    public class EBR {
        public float detal;
        public List<EnemyBornRound> enemyBornRound;
    }

    void Start () {
        // In IsFinityWar mode nothing starts here, and starting is left to an explicit SetStart or
        // QuickStart call.
        if (!DataInst<GameManagerData>.Inst.IsFinityWar)
        {
            SetStart();
        }
    }

	

    public void SetStart() {
        for (int i = 0; i < ebrs.Count; i++) {
            for (int j = 0; j < ebrs[i].enemyBornRound.Count; j++) {
                ebrs[i].enemyBornRound[j].detal = ebrs[i].detal;
                ebrs[i].enemyBornRound[j].enemyLevelRound = this;
                ebrs[i].enemyBornRound[j].IsFinityWarMedium = IsFinityWarMedium;
                ebrs[i].enemyBornRound[j].SetStart();
                // The flag is cleared after the first spawner, so only that one can receive true.
                IsFinityWarMedium = false;
            }
        }
    }


    public void QuickStart() {
        for (int i = 0; i < ebrs.Count; i++) {
            for (int j = 0; j < ebrs[i].enemyBornRound.Count; j++) {
                // QuickStart drops the first group's delay to 0 and keeps the others.
                if (i == 0) {
                    ebrs[i].enemyBornRound[j].detal = 0;
                }
                else {
                    ebrs[i].enemyBornRound[j].detal = ebrs[i].detal;
                }
                ebrs[i].enemyBornRound[j].enemyLevelRound = this;
                ebrs[i].enemyBornRound[j].SetStart();
            }
        }
    }



    // Update is called once per frame
    void Update () {
		
	}
}
