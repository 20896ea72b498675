using System;
using System.Collections.Generic;
using com.dalrenia.utils;
using com.telrovex.debug;
using Il2CppDummyDll;

[Token(Token = "0x200009B")]
public interface ITutorial
{
    /// <summary>
    /// Both events carry a CommandModel, the same type IBootstrapManager.OnConsoleCommand receives.
    /// </summary>
    [Token(Token = "0x1400000E")]
    event Action<CommandModel> OnDecision;
    
    [Token(Token = "0x1400000F")]
    event Action<CommandModel> OnCommand;
    
    [Token(Token = "0x14000010")]
    event Action<string> OnSegmentCompleted;
    
    [Token(Token = "0x17000067")]
    bool IsActive
    {
        [Token(Token = "0x6000464")]
        get;
    }
    
    [Token(Token = "0x17000068")]
    string LastShownSegment
    {
        [Token(Token = "0x6000465")]
        get;
    }
    
    [Token(Token = "0x600045B")]
    bool StartSegment(string segmentName);
    
    /// <summary>
    /// This overload adds a place and a GlobalMap; both overloads return bool.
    /// </summary>
    [Token(Token = "0x600045C")]
    bool StartSegment(string segmentName, string place, GlobalMap map);
    
    [Token(Token = "0x600045D")]
    void ContinueToBranch(string branchTag);
    
    [Token(Token = "0x600045E")]
    bool ShouldShowSegment(string segmentName, string currentPlace = "");
    
    [Token(Token = "0x600045F")]
    void SkipSegment(string segmentName);
    
    [Token(Token = "0x6000460")]
    bool IsSegmentCompleted(string segmentName);
    
    /// <summary>
    /// When only the name is passed, checkAssignedBuildingCargo is false and needShowRestrict is
    /// true.
    /// </summary>
    [Token(Token = "0x6000461")]
    bool CanExitFactory(string name, bool checkAssignedBuildingCargo = false, bool needShowRestrict = true);
    
    /// <summary>
    /// available maps names to counts; its indexer throws KeyNotFoundException for a missing key.
    /// </summary>
    [Token(Token = "0x6000462")]
    bool IsEnoughResources(Dictionary<string, int> available, string[] neededKeys, int[] neededValues);
    
    [Token(Token = "0x6000463")]
    bool CustomStep(TutorialStep step);

    /// <summary>
    /// The final quest is the last tutorial segment: null when there is none, else check's answer when given, or
    /// whether it is completed.
    /// </summary>
    bool? IsFinalQuest(Func<ITutorial, bool> check = null);

    /// <summary>
    /// True while the tutorial is unfinished: a segment runs or one is not completed yet.
    /// </summary>
    bool IsTutorialNeed(IGlobalMessages messages);
}
