/*
 * Lists the game's screens and activity modes, each with an explicit value from 0 to 13, so stored
 * or compared integers map to fixed members.
 */
using Il2CppDummyDll;

[Token(Token = "0x200006F")]
public enum GameState
{
    [Token(Token = "0x40002A5")]
    Garage = 0,
    
    [Token(Token = "0x40002A6")]
    Map = 1,
    
    [Token(Token = "0x40002A7")]
    Factory = 2,
    
    [Token(Token = "0x40002A8")]
    Travel = 3,
    
    [Token(Token = "0x40002A9")]
    Race = 4,
    
    [Token(Token = "0x40002AA")]
    BoardingCar = 5,
    
    [Token(Token = "0x40002AB")]
    BoardingCrane = 6,
    
    [Token(Token = "0x40002AC")]
    BoardingOre = 7,
    
    /// <summary>
    /// GarageTrailer through GarageColor, values 8 to 11, are garage sub-states kept apart from
    /// Garage, which is 0.
    /// </summary>
    [Token(Token = "0x40002AD")]
    GarageTrailer = 8,
    
    [Token(Token = "0x40002AE")]
    GarageSuspension = 9,
    
    [Token(Token = "0x40002AF")]
    GarageWheels = 10,
    
    [Token(Token = "0x40002B0")]
    GarageColor = 11,
    
    /// <summary>
    /// Paused takes 12, after the garage states and before StartGame.
    /// </summary>
    Paused = 12,
    
    // The game (or the global map session) starts; see GlobalMap.TrackGlobalMap.
    StartGame = 13,
}
