/// <summary>
/// Enumerations of audio sub-item kinds and of the modes for picking among sub-items.
/// </summary>
public enum AudioSubItemType { Clip, Item }
public enum AudioPickSubItemMode { Disabled, Random, RandomNotSameTwice, Sequence, SequenceWithRandomStart, AllSimultaneously, TwoSimultaneously, StartLoopSequenceWithFirst, RandomNotSameTwiceOddsEvens }
