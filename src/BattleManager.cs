/*
 * Marks the game as being in battle and drives the player-one navigator from
 * ScoreManager.correctCount: it starts once the count passes 3 and stops when the count drops back
 * to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class BattleManager : MonoBehaviour
{
    public virtual void Awake()
    {
        ScoreManager.isBattle = true;
        this.navControlCompP1.Play();
    }

    public virtual void Update()
    {
        print(ScoreManager.correctCount);
        // navigatorTriggered keeps Play and Stop from repeating every frame, and counts from 1 to
        // 3 leave the navigator as it is.
        if ((ScoreManager.correctCount > 3) && !this.navigatorTriggered)
        {
            this.navControlCompP1.Play();
            this.navigatorTriggered = true;
        }
        if ((ScoreManager.correctCount == 0) && this.navigatorTriggered)
        {
            this.navControlCompP1.Stop();
            this.navigatorTriggered = false;
        }
    }
    public NavigatorControl navControlCompP2;
    private bool navigatorTriggered;
    public NavigatorControl navControlCompP1;
}
