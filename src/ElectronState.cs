/// <summary>
/// The states an electron moves through: free, collected by the player, and released at a landing
/// place.
/// </summary>
public enum ElectronState { FREE, COLLECTED, RELEASED };
