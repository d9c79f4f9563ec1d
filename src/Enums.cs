/// <summary>
/// Declares named values for play state, sound clip kinds, hook and fish types, fish movement
/// states and mission event kinds, with no logic.
/// </summary>
public enum StateGame
{
    none,
    playing,
    stop,
    pause
    
}
    public enum TypeClip
{
    button,
    chomp,
    coinCollect,
    fishingFight,
    screenShot,
    flip,
    flip2,
    openMap,
    linebreak,
    missionSwich,
    reelHook,
    reelUnhook,
    reward,
    waterFlash,
    musicMenu,
    coinBuy,
    fishSpawn
}
	public enum TypeHook {
		type1,
		type2,
		type3,
		type4
	}
public enum FishState
{
    /// <summary>
    /// none is value zero, so an unassigned FishState field holds it.
    /// </summary>
    none,
    seek,
    flee
}

public enum FishType
{
    type1,
    type2,
    type3,
    type4,
    type5,
    type6
}

public enum EventID
{
    None,
    MissionFish,
    MissionBreakLine,
    MissionStar
}
