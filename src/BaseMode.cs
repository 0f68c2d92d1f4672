/*
 * Declares the calls a game mode answers: loading and restarting a level, plus the show step and
 * two hide steps of its screen.
 */
using UnityEngine;

public abstract class BaseMode : MonoBehaviour
{
    public abstract void ShowLevel(Level level);
    public abstract void RestartLevel();
    public abstract void OnShowScreen();        
    public abstract void OnHideScreenPart1();
    public abstract void OnHideScreenPart2(); 
}
