/*
 * Declares the game's shared enumerations, which hold no logic and only give named values for
 * other code to compare and switch on.
 */
using System;
using UnityEngine;

//////////////////
// Mouse Helper //
//////////////////
public enum MouseEventType : byte
{
    /// <summary>
    /// The byte backing stores each value in one byte, with the numbers set explicitly from 0 to 6.
    /// </summary>
    IsClicked = 0,
    IsNotClicked = 1,
    IsHover = 2,
    IsNotHover = 3,
    IsDragged = 4,
    IsNotDragged = 5,
    IsNotValidTrigger = 6    
}
////////////////
// Pour State //
////////////////
public enum PourState
{
    /// <summary>
    /// Idle is 0, so an unset PourState field reads as Idle.
    /// </summary>
    Idle = 0,
    ReadyingToPour = 1,
    Pouring = 2,
    Returning = 3,
}
//////////////
// Platform //
//////////////
public enum Platform // Unity doesn't offer enough flexibility for screen sizes.
{
    /// <summary>
    /// Unknown comes first, so it is 0 and an unset Platform field defaults to it.
    /// </summary>
    Unknown,
    iPad,
    iPhone,
    Android,
    Win8,
}
//////////////////////
// Game Mode Select //
//////////////////////
public enum PancakeGameMode
{
    FryPancake,
    DecoratePancake,
}
//////////////////
// Topping Type //
//////////////////
public enum ToppingType
{
    Blueberry,
    Chocolate,
    Raspberry,
    Strawberry,
    Cream,
}
///////////////////
// Pancake Sound //
///////////////////
public enum PancakeSound
{
    FryIntro,
    FlipInstruction,
    DecorationIntro,
    SaveInstruction,
}
///////////////////
// Pancake Level //
///////////////////
public enum PancakeQuality
{
    /// <summary>
    /// none is 0, so an unset PancakeQuality field reads as none.
    /// </summary>
    none,
    undone,
    perfect,
    ok,
    burned,
}
