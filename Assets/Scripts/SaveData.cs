/*
 * Player state made up of coins, first-visit and ad-removal flags, play counters and three
 * timestamps; DefaultSaveData.ResetSaveData supplies the starting values.
 */
using UnityEngine;

public class SaveData 
{
    public int coins;
	public bool canNotes;
	public System.DateTime startCountTime;
    public System.DateTime lastGetGiftTime;
    public bool isboughtAD;
    public bool isFirstGameMode;
    public bool isFirstItemPage;
	public int playedMagicTimes;
    public int comeBackDay;
    public bool doneDailyPlayPerAction;
    public bool doneMagicShowPlayPerAction;
    public System.DateTime firstTimeGame;
}
