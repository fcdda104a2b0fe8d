/// <summary>
/// Shared game enumerations for switches, weapons, enemies, leaderboards, saved preference keys,
/// menus and music playback; WeaponType starts at 1, and EnemyDirection pairs left with -1 and
/// right with 1.
/// </summary>
public enum SwitchType { OneSide, BothSides};
public enum WeaponType { Spear = 1, TripleSpear = 2, Rocket = 3, Laser = 4, Biohazard = 5 };
public enum EnemyType { Small = 2, Medium = 5, Large = 8 };
public enum EnemyDirection { Left = -1, Right = 1 };
public enum LeaderboardType { Numeric = 0, Timer = 1 }
public enum PlayerPrefsCollection { LevelList, LastCompletedLevel, SoundVolume, RateUs }
public enum MenuType { MainMenu, GameMenu };
public enum MusicPlayerMode { RandomPlay, NormalPlay };
public enum MenuState { None, Game, MainMenu, PauseGame, WinMenu, LooseMenu, LevelSelect };
